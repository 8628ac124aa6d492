/*
 * Answers hub-link overview actions with JSON. Once the current user passes the Administration
 * role check, HubLinkOverviewActions handles the request and postback flag. The JSON of the object
 * it returns replaces the response output. Failures become an error object carrying the inner
 * exception's message, or the exception's own message when it has no inner one.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.CF;
using LS.Controllers.HubLinkOverview;
using LS.DAL.HubLink;
using LS.Enums;
using LS.WS.Exclude;

namespace configuration.HubLinkOverview
{
    public partial class Configuration_HubLinkOverview_HubLinkOverviewActions : NoViewStatePage
    {
    public License License = (License)(LS.Controllers.CacheController.GetFromCache(CacheItem.License));

        //run before the aspx procedures
        protected void Page_Load(object sender, EventArgs e)
        {
            Page appPage = (Page)HttpContext.Current.Handler;

            JsReturnObject Output = null;

            try
            {
                User.Current().CheckRoleRedirect(Permission.Administration);
                Output = new HubLinkOverviewActions(new HubLinkController(new HubLinkRepository())).Load(HttpContext.Current, appPage.IsPostBack);
            }
            catch (Exception error)
            {
                if (Output == null)
                    Output = new JsReturnObject();

                var inner = error.InnerException ?? error;

                // Because this compares exact types, only a plain CustomException skips the log
                // file, and subclasses of it are still logged.
                if (inner.GetType() != typeof(LS.Exceptions.CustomException))
                    ErrorLogging.LogToFile(inner);

                Output.Error = true;
                Output.Emsg = inner.Message;
            }

            if (Output != null)
            {
                // Clearing first drops any buffered output, so the body holds only the JSON.
                appPage.Response.Clear();
                appPage.Response.Write(Output.GetJson());
            }
        }
    }
}
