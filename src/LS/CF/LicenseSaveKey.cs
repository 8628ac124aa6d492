using System;
using System.Web;
using System.Web.UI.WebControls;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>The licence key dialog (configuration/LicenseSaveKey.aspx) of the licence overview: shows the stored key
    /// (SiteConfiguration.licensekey); a posted key (licensekey) is answered as {Error, Emsg}. Reading a key is the product's own
    /// hidden code (License), which is not here: the licence check stays in force, so no key is accepted or stored.</summary>
    public static class LicenseSaveKey
    {
        public static void Load(ref TextBox licensekey)
        {
            var context = HttpContext.Current;
            if (context.Request.HttpMethod != "POST")
            {
                licensekey.Text = License.Load().Key ?? "";
                return;
            }
            var ret = new JsReturnObject { Error = true };
            ret.Emsg = string.IsNullOrWhiteSpace(context.Request.Form["licensekey"])
                ? Tr.Do("Please enter a license key.")
                : Tr.Do("This license key could not be validated.");
            context.Response.Clear();
            context.Response.Write(ret.GetJson());
            context.Response.End();
        }
    }
}
