/*
 * Master page guard and setup: the init handler sends unauthenticated users without a custom-auth
 * session to login and users without the dashboard permission to the helpdesk, keeps a
 * LastPageLoad session stamp, raises the script timeout, then lets the shared Init routine fill
 * the public fields by reference.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Net.NetworkInformation;
using LS;
using static LS.WS.MainMaster;
using LS.Models.Helpdesk;
using LS.WS.Exclude;
using LS.Models;
using LS.Enums;

public partial class main : System.Web.UI.MasterPage
{
    public bool Updatecheck;
    public string webversion;
    public List<Dictionary<string,string>> serviceversions;
    public DataTable ScanServers;
    public DataTable hdSettings;
    public JsHelpdeskCache hdcache;
    public Dictionary<int, HDShortcut> hdshortcuts = new Dictionary<int, HDShortcut>();
    public bool showrolechanges;
    public bool sendData;
    public bool IISServer;
    public bool SQLServer;
    public License license;
    public string OS;
    public string DotNetVersion;
    public bool ShowLicenseWarning;
    public bool HasNotifications;

    protected void Page_init(object sender, EventArgs e)
    {
        HttpContext context = HttpContext.Current;
        General.UnsupportedBrowserRedirect();

        if (!context.User.Identity.IsAuthenticated)
        {
            // A user the host has not authenticated still passes when the session holds a Webuser
            // and the current user uses custom authentication.
            if (Session["Webuser"] == null || !User.Current().CustomAuth)
            {
                General.RedirectToLogin();
            }
        }

        if (!User.Current().IsInRole(Permission.Dashboard.Show))
        {
            Response.Redirect(General.PathPrefix() + "helpdesk");
        }
        object objSessionValue = Session["LastPageLoad"];
        // The stamp is written when missing or older than five minutes, so it moves at most once
        // per five minutes; a stamp from 10:00 is kept at 10:04 and replaced at 10:06.
        if (!(objSessionValue is DateTime) || DateTime.UtcNow.Subtract((DateTime)objSessionValue).TotalMinutes > 5)
        {
            Session["LastPageLoad"] = DateTime.UtcNow;
        }

        // ScriptTimeout is in seconds, so this allows ten minutes.
        Server.ScriptTimeout = 600; //in case of slow connection

        Init(sender, e, ref Updatecheck, ref webversion, ref serviceversions, ref ScanServers, ref hdshortcuts, ref hdSettings, ref hdcache, ref showrolechanges, ref sendData, ref IISServer, ref SQLServer, ref OS, ref DotNetVersion, ref license, ref ShowLicenseWarning, ref HasNotifications);
    }

    /// <summary>
    /// Repeats the login check, but uses CheckRoleRedirect for the dashboard permission rather than
    /// the helpdesk redirect.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        HttpContext context = HttpContext.Current;
        if (!context.User.Identity.IsAuthenticated)
        {
            if (Session["Webuser"] == null || !User.Current().CustomAuth)
            {
                General.RedirectToLogin();
            }
        }
        User.Current().CheckRoleRedirect(Permission.Dashboard.Show);
    }
}
