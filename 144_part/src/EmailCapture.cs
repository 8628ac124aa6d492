/*
 * Builds a Base64 token from the cached license and the current user's session asset count, for
 * the page markup to use. When the license is missing from the cache, or the session has no
 * "assetcount" entry, Querystring stays null.
 */
using System;
using LS;

[global::System.Serializable]
public class EmailCapture : global::LS.NoViewStatePage, global::System.Web.SessionState.IRequiresSessionState
{
    public global::System.String Querystring;

    protected void Page_Load(global::System.Object sender, global::System.EventArgs e)
    {
        var lsLic = (global::LS.License) global::LS.Controllers.CacheController.GetFromCache(global::LS.Enums.CacheItem.LSLicense);

        if ((object)lsLic != null && ((global::System.Collections.Generic.Dictionary<System.String,System.Object>)global::LS.User.Current().SessionObjects).ContainsKey("assetcount"))
        {
            // The pairs are joined as plain text without URL escaping, then UTF-8 encoded and
            // Base64 encoded. For example, "pid=A1&email=...&assetcount=50" becomes one opaque
            // string.
            Querystring = global::System.Convert.ToBase64String(global::System.Text.Encoding.UTF8.GetBytes("pid=" + lsLic.OrderReference + "&email=" + lsLic.Orderedby + "&licensetype=" + lsLic.Edition + "&assetlimit=" + lsLic.Assets + "&assetcount=" + ((global::System.Collections.Generic.Dictionary<System.String,System.Object>)global::LS.User.Current().SessionObjects)["assetcount"]));
        }
    }

    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (global::System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return (global::ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
}
