/*
 * Code-behind for a server options actions page. After the Security permission check,
 * LS.CF.ServerOptionsActions.Load fills the action, scan server count and list, server name,
 * service status and warranty tracker by ref.
 */
using ASP;
using LS.Models;
using LS.Support;
using System;
using System.Collections.Generic;
using System.Web.Profile;

public partial class configuration_ServerOptions_ServerOptionsActions : LS.NoViewStatePage
{
  protected System.Web.UI.HtmlControls.HtmlForm checkWarrantyPrerequisitesForm;
  protected System.Web.UI.HtmlControls.HtmlForm editWarrantyKeyForm;

  protected new DefaultProfile Profile => (DefaultProfile)Context.Profile;
  protected new global_asax ApplicationInstance => (global_asax)Context.ApplicationInstance;

  public string Action;
  public int ScanServerCount;
  public string ServerName;
  public List<ScanServer> ScanServers = new List<ScanServer>();

  /// <summary>
  /// Stays null unless the loader assigns it, whereas ScanServers at least starts as an empty list.
  /// </summary>
  public ScanServer WarrantyTracker;

  public bool ServiceDown;

  protected void Page_Load(object sender, EventArgs e)
  {
    LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Security);

    LS.CF.ServerOptionsActions.Load(ref Action, ref ScanServerCount, ref ServerName, ref ServiceDown, ref ScanServers, ref WarrantyTracker);
  }
}
