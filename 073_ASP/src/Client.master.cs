/*
 * Master page for helpdesk client pages. PreInit sends unsupported browsers away, and sends anyone
 * who is neither Windows-authenticated nor a session Webuser with custom authentication to the
 * login page. Load checks the HelpdeskClient permission, then lets ClientMaster.Init fill the
 * public header, logo, user, shortcut, setting and cache fields by reference.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Collections.Generic;
using ASP;
using LS;
using LS.Models;
using LS.Models.Helpdesk;
using LS.WS;

public partial class helpdesk_Client : MasterPage
{
    new protected DefaultProfile Profile
    {
        get { return (DefaultProfile) Context.Profile; }
    }

    new protected global_asax ApplicationInstance
    {
        get { return (global_asax) Context.ApplicationInstance; }
    }

    protected System.Web.UI.WebControls.ContentPlaceHolder HeadContent;
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.WebControls.ContentPlaceHolder MainContent;
    protected System.Web.UI.HtmlControls.HtmlForm serverform;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

    public string hdlogo = "";
    public DataTable hdheader = new DataTable();
    public DataTable user;
    public Dictionary<int, HDShortcut> hdshortcuts = new Dictionary<int, HDShortcut>();
    public DataTable hdSettings;

    public LS.WS.Exclude.JsHelpdeskCache hdcache;

    protected void Page_Load(System.Object sender, System.EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.HelpdeskClient);
        // The fields go by ref, so Init can replace the instances made by the field initializers,
        // such as the empty hdheader table.
        LS.WS.ClientMaster.Init(sender, e, ref hdheader, ref hdlogo, ref user, ref hdshortcuts, ref hdSettings, ref hdcache);
    }

    protected void Page_PreInit(System.Object sender, System.EventArgs e)
    {
        // Try to login
        var current = System.Web.HttpContext.Current;
        General.UnsupportedBrowserRedirect();
        // Login is needed only when both checks fail; a session Webuser whose CustomAuth is false
        // still counts as not logged in.
        if (!HttpContext.Current.User.Identity.IsAuthenticated &&
            (Session["Webuser"] == null || User.Current().CustomAuth == false))
        {
            General.RedirectToLogin();
        }
    }
}
