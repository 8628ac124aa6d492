/*
 * Master page for inventory pages. Page_PreInit and Page_Init both send visitors to login when
 * they are neither authenticated nor a session web user with CustomAuth. Page_Init then sends
 * users without Webinventory to helpdesk, refreshes a session timestamp and raises the script
 * timeout. Finally MainMaster.Init fills the public fields that the master markup reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ICSharpCode.SharpZipLib.Zip;
using System.Security.Principal;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.Models;
using LS.Models.Helpdesk;
using LS.WS;
using LS.WS.Update;
using LS.WS.Insert;
using LS.WS.Delete;
using LS.WS.Settings;
using LS.WS.Main;
using LS.Models.ConfigFiles;
using LS.WS.Exclude;
using LS.Enums;
using LS.Security;
using LS.WS.WsInterface;
using System.Runtime.Serialization.Json;
using LS.Controllers;
using LS.Controllers.Database;
using LS.Models.ServerConfigurationSettings;
using LS.WS.Dangerous;
using LS.WS.ServiceWebsiteCommunication.ReleaseNotes;
using LS.WS.WebCache;

public partial class main : System.Web.UI.MasterPage
{
	public Dictionary<int, HDShortcut> hdshortcuts = new Dictionary<int, HDShortcut>();
    public bool Updatecheck;
    public string webversion;
	public List<Dictionary<string, string>> serviceversions;
    public DataTable ScanServers;
    public DataTable hdSettings;

    protected void Page_Init(object sender, EventArgs e) {
      HttpContext httpContext = HttpContext.Current;

      General.UnsupportedBrowserRedirect();

      // A request the host has not authenticated still passes if the session holds a Webuser whose
      // CustomAuth is set.
      if (!httpContext.User.Identity.IsAuthenticated) {
        if (Session["Webuser"] == null || !User.Current().CustomAuth) {
          General.RedirectToLogin();   
        }
      }

      if (!User.Current().IsInRole(Permission.Webinventory))
        Response.Redirect(General.PathPrefix() + "helpdesk");

      // LastPageLoad is replaced only when it is missing, not a DateTime, or older than five
      // minutes. A value 3 minutes old stays, while one 6 minutes old becomes now.
      if (!(Session["LastPageLoad"] is DateTime time) || DateTime.UtcNow.Subtract(time).TotalMinutes > 5)
        Session["LastPageLoad"] =  DateTime.UtcNow;
      
      // ScriptTimeout is in seconds, so requests under this master may run up to 600 seconds.
      Server.ScriptTimeout = 600;
      // Each out argument overwrites its field, including hdshortcuts, whose initializer is
      // replaced.
      LS.WS.MainMaster.Init(sender, e, out Updatecheck, out webversion, out serviceversions, out ScanServers, out hdshortcuts, out hdSettings, out hdcache, out showrolechanges, out sendData, out IISServer, out SQLServer, out OS, out DotNetVersion, out license, out ShowLicenseWarning, out HasNotifications, out ShowDatabaseCompatibilityWarning);
    }

    protected void Page_PreInit(object s, EventArgs e) {
        HttpContext httpContext = HttpContext.Current;

        if (!httpContext.User.Identity.IsAuthenticated)
            if (Session["Webuser"] == null || !User.Current().CustomAuth) {
                General.RedirectToLogin();
            }
        
        User.Current().CheckRoleRedirect(Permission.Webinventory);
    }

    public LS.WS.Exclude.JsHelpdeskCache hdcache;

    public bool showrolechanges;
    public bool sendData;
    public bool IISServer;
    public bool SQLServer;
    public License license;
    public string OS;
    public string DotNetVersion;
    public bool ShowLicenseWarning;
    public bool HasNotifications;
    public bool ShowDatabaseCompatibilityWarning;
}
