using System;
using System.Web;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>The licence overview's agent licence and API key dialogs (configuration/HelpdeskLicensesActions.aspx):
    /// addagentlicense/editagentlicense (licensekey), addapikey/editapikey (description, apikey; the API page's key actions,
    /// WS.ApiKeys), deletekey (an agent licence). Agent licence keys are read by the product's own hidden licence code, which is
    /// not here: the licence check stays in force, so no agent licence is accepted and none is listed (CF.Default).</summary>
    public static class HelpdeskLicensesActions
    {
        public static void Load(object sender, EventArgs e, ref string agentKey)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            if (request.HttpMethod != "POST") return;   // GET: the markup draws the dialog
            var ret = new JsReturnObject();
            switch (request["action"])
            {
                case "addapikey":
                case "editapikey":
                    WS.ApiKeys.Load();
                    return;
                case "addagentlicense":
                case "editagentlicense":
                    ret.Error = true;
                    ret.Emsg = string.IsNullOrWhiteSpace(request.Form["licensekey"])
                        ? Tr.Do("Please enter a license key.")
                        : Tr.Do("This license key could not be validated.");
                    break;
                case "deletekey":
                    ret.Error = true;
                    ret.Emsg = Tr.Do("This license does not exist.");
                    break;
                default:
                    return;
            }
            context.Response.Clear();
            context.Response.Write(ret.GetJson());
            context.Response.End();
        }
    }
}
