/*
 * Wraps the technical pages. During init it sends users who are not signed in to the login page
 * and users without CF_CanViewTech to the helpdesk. It then refreshes a session timestamp, raises
 * the script timeout, and lets LS.WS.MainMaster.Init fill every public field through ref
 * parameters. Page_PreInit repeats the sign-in check and uses CheckRoleRedirect for the role
 * check.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using LS;
using System.Web.UI.HtmlControls;
using MiletraNew.Global_Bits;
using System.Xml.Schema;

public partial class main : System.Web.UI.MasterPage
{
    /// <summary>
    /// Keyed by an int, filled by MainMaster.Init.
    /// </summary>
    public Dictionary<int, LS.Models.Helpdesk.HDShortcut> hdshortcuts = new Dictionary<int, LS.Models.Helpdesk.HDShortcut>();

    public bool Updatecheck;
    public string webversion;
    public List<Dictionary<string, string>> serviceversions;
    public DataTable ScanServers;
    public DataTable hdSettings;
    public LS.WS.Exclude.JsHelpdeskCache hdcache;
    public bool showrolechanges;
    public bool sendData;
    public bool IISServer;
    public bool SQLServer;
    public LS.License license;
    public string OS;
    public string DotNetVersion;
    public bool ShowLicenseWarning;
    public bool HasNotifications;

    protected void Page_init(Object sender, EventArgs e)
    {
        HttpContext context = HttpContext.Current;

        LS.General.UnsupportedBrowserRedirect();
        if (!context.User.Identity.IsAuthenticated)
        {
            // The || short-circuits, so LS.User.Current() is only called when a Webuser is stored
            // in the session. A user passes with a Webuser and custom authentication.
            if (Session["Webuser"] == null || !LS.User.Current().CustomAuth)
            {
                LS.General.RedirectToLogin();
            }
        }
        // This check runs after the login redirect, so it assumes a current user exists.
        if (!LS.User.Current().IsInRole(LS.Enums.Permission.CF_CanViewTech))
        {
            Response.Redirect(LS.General.PathPrefix() + "helpdesk");
        }

        var lastPageLoad = Session["LastPageLoad"];

        // The timestamp is refreshed only when it is missing or more than 5 minutes old. Set at
        // 10:00, loads at 10:03 leave it alone, and a load at 10:06 resets it.
        if (!(lastPageLoad is DateTime) || DateTime.UtcNow.Subtract((DateTime)lastPageLoad).TotalMinutes > 5)
        {
            Session["LastPageLoad"] = DateTime.UtcNow;
        }
        // ScriptTimeout is in seconds, so this allows 10 minutes.
        Server.ScriptTimeout = 600;

        // Fills all the public state fields at once, after the access checks above have passed.
        LS.WS.MainMaster.Init(sender, e ,ref Updatecheck, ref webversion, ref serviceversions, ref ScanServers, ref hdshortcuts, ref hdSettings, ref hdcache, ref showrolechanges, ref sendData, ref IISServer, ref SQLServer, ref OS, ref DotNetVersion, ref license, ref ShowLicenseWarning, ref HasNotifications);
    }

    protected void Page_PreInit(object sender, EventArgs e)
    {
        HttpContext context = HttpContext.Current;

        if (!context.User.Identity.IsAuthenticated)
        {
            if (Session["Webuser"] == null || !LS.User.Current().CustomAuth)
            {
                LS.General.RedirectToLogin();
            }
        }
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.CF_CanViewTech);
    }
}
