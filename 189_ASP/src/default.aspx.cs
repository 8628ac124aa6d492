/*
 * Dashboard page that sends unauthenticated visitors to login, then checks site access and
 * ViewAssets, and hands its fields and layout controls to WS.Default.Load, which fills them for
 * the markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using WS = LS.WS;
using LS.CustomControls;
using LS.Enums;
using LS.Models;
using LS.Models.Widgets;
using LS.Controllers;

public partial class ViewPage : NoViewStatePage
{
    public string Loadertext;
    public int NumberOfWidgets;
    public int TemplateID = 1;
    public int tabID;
    public bool isGlobal;

    public DateTime? LastScan;
    
    public DataTable DsTabs;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Access is allowed if forms authentication succeeded or a session web user exists with
        // custom authentication.
        if (!HttpContext.Current.User.Identity.IsAuthenticated &&
        (Session["Webuser"] == null || !User.Current().CustomAuth))
        {
            General.RedirectToLogin();
            return;
        }
        User.Current().CheckUserWebsiteAccess();
        User.Current().CheckRoleRedirect(Permission.ViewAssets);
        // The ref fields get their values from Load, and the template, header and widget controls
        // are passed for it to populate.
        WS.Default.Load(
            sender, e,
            ref tabID,
            ref TemplateID,
            ref NumberOfWidgets,
            ref Loadertext,
            ref DsTabs,
            template,
            pageHeader,
            mainWidgets,
            listDiv,
            ref isGlobal,
            ref LastScan);
    }
}
