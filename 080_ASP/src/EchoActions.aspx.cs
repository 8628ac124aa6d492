/*
 * Answers AJAX-style requests with a JSON body. After the MANAGE_ECHO check, an EchoActions object
 * built from the agent and scan server controllers handles the request and returns a
 * JsReturnObject. Any exception is turned into that object with Error set, so the client gets JSON
 * instead of an error page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Controllers;
using LS.WS.Exclude;
using LS.DAL;
using LS.CF;
using LS.Models.ViewModels;
using LS.Exceptions;
using LS.Models.ValueTypes;
using LS.Models.DataContracts;
using LS.Utility;
using LS.Models.Other;
using LS.Models;
using LS.Enums;
using LS.WS;

public partial class Scanning_Echo_EchoActions : NoViewStatePage
{
    public EchoViewModel ViewModel = new EchoViewModel();
    public License License = (License)CacheController.GetFromCache(CacheItem.LICENSE);

    protected void Page_Load(object sender, EventArgs e)
    {
        // The running page is taken from the context handler, so Response and IsPostBack come from
        // the page that is handling this request.
        Page page = (Page)HttpContext.Current.Handler;
        JsReturnObject json = null;

        try
        {
            User CurrentUser = LS.User.Current();

            CurrentUser.CheckRoleRedirect(Permission.MANAGE_ECHO);

            EchoActions dth = new EchoActions(new LsAgentController(new LsAgentRepository()), new ScanServerController(new ScanServerRepository()));

            json = dth.Load(HttpContext.Current, page.IsPostBack, ViewModel);
        }
        catch (Exception ex)
        {
            // Load may throw before it returns, leaving json null, so a fresh object is made to
            // carry the error.
            if (json == null)
            {
                json = new JsReturnObject();
            }

            // The wrapped exception is preferred because its message is usually the one that names
            // the real cause.
            Exception innerException = ex.InnerException ?? ex;

            // The test is for the exact type, so a subclass of CustomException is still written to
            // the log file.
            if (innerException.GetType() != typeof(CustomException))
            {
                ErrorLogging.LogToFile(innerException, "");
            }

            json.Error = true;
            json.Emsg = innerException.Message;
        }
        // If Load returns null, nothing is cleared or written and the page renders as usual.
        if (json != null)
        {
            page.Response.Clear();
            page.Response.Write(json.GetJson());
        }
    }
}
