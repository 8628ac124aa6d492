// licenseActions.aspx: the site licence's state for a user who may change the licence key:
// {"Error":bool,"Emsg":status,"ReturnValues":{"Edition":…,"Assets":…,"Validto":…}}. Error is true unless the licence is
// valid; the licence is read as License.Load reads it, so the check stays in force (no key is made or accepted here).
using System.Web;

namespace LS
{
    public static class MiletraLicenseActions
    {
        // the statuses by their first names (LicenseStatus also holds the pages' other names for them, which ToString may pick)
        private static readonly string[] Names = { "Ok", "NoKey", "InvalidKey", "ExpiredKey", "Banned" };

        public static void Load()
        {
            var context = HttpContext.Current;
            var user = User.Current();
            user.CheckUserWebsiteAccess();
            user.CheckRoleRedirect(Enums.Permission.ChangeLicenseKey);
            var license = Controllers.CacheController.GetFromCache(Enums.CacheItem.License) as License ?? License.Load();
            context.Response.ContentType = "text/plain";
            context.Response.Write("{\"Error\":" + (license.Status == LicenseStatus.Ok ? "false" : "true") + ",\"Emsg\":\"" + Names[(int)license.Status] +
                                   "\",\"ReturnValues\":{\"Edition\":\"" + license.Edition + "\",\"Assets\":" + license.Assets +
                                   ",\"Validto\":\"" + (license.Status == LicenseStatus.Ok ? license.Validto.ToString("yyyy-MM-dd") : "") + "\"}}");
        }
    }
}
