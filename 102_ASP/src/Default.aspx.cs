/*
 * Code-behind for a server options page. It declares the web controls that the markup binds by ID.
 * On each load it first checks the current user against the Security permission, then has
 * LS.CF.DatabaseServer.Load fill the page's public state fields through ref parameters. Page_Load
 * does not read or write the controls; it only fills the state fields, which stay readable for the
 * rest of the request.
 */
using ASP;
using LS.Models;
using LS.Support;
using System;
using System.Collections.Generic;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS.Models.Scans;
using LS.Models.Warranty;
using LS.Models.Warranty.WarrantyApi;

public partial class Configuration_Serveroptions_Default : LS.NoViewStatePage
{  
  /// <summary>
  /// ASP.NET assigns these protected fields from the markup controls with matching IDs, so a field
  /// renamed without its control stays null.
  /// </summary>
  protected CheckBox MAKEACTIVE;
  protected CheckBox MAKEACTIVEINDIRECT;
  protected CheckBox NACOMP;
  protected TextBox NACOMPDAYS;
  protected CheckBox DELCOMP;
  protected TextBox DELCOMPDAYS;
  protected CheckBox NonActiveAssetRadarComp;
  protected TextBox NonActiveAssetRadarCompDays;
  protected CheckBox DelAssetRadarComp;
  protected TextBox DelAssetRadarDays;
  protected CheckBox NonActiveAssetRadarCompUnknownOnly;
  protected TextBox NonActiveAssetRadarCompUnknownOnlyDays;
  protected CheckBox DelAssetRadarCompUnknownOnly;
  protected TextBox DelAssetRadarCompUnknownOnlyDays;
  protected CheckBox RMADCOMP;
  protected CheckBox NAADCOMP;
  protected CheckBox RMDICOMP;
  protected CheckBox NADICOMP;
  protected CheckBox DELSCCMCOMP;
  protected TextBox DELSCCMCOMPDAYS;
  protected CheckBox RMADUSER;
  protected CheckBox RMDIUSER;
  protected CheckBox RemoveNotFoundAdGroups;
  protected CheckBox RemoveNotFoundAzureAdUsers;
  protected CheckBox RemoveDisabledAzureAdUsers;
  protected CheckBox RemoveNotFoundAzureAdGroups;
  protected CheckBox DELHIST;
  protected TextBox DELHISTDAYS;
  protected TextBox DELEVENTDAYS;
  protected TextBox DELSYSLOGDAYS;
  protected TextBox DELLOGONINFO;
  protected TextBox DELUptimeDays;
  protected TextBox DELDEPLOYMENTLOGDAYS;
  protected TextBox delconfigurationlogdays;
  protected TextBox delloginlogdays;
  protected TextBox delPerformanceCounterDays;
  protected TextBox delWindowsClusterLogsDays;
  protected TextBox delHyperVLogsDays;
  protected TextBox DelAssetRadarLogDays;
  protected TextBox DelLapsDays;
  protected TextBox UniTableCleanupDays;
  protected CheckBox CleanSoftwareUnis;
  protected CheckBox CleanAssetServiceUnis;
  protected CheckBox CleanBootConfigurationUnis;
  protected CheckBox CleanExtendedDisplayUnis;
  protected CheckBox CleanFeatureUnis;
  protected CheckBox CleanGroupUnis;
  protected CheckBox CleanQuickFixEngineeringUnis;
  protected CheckBox CleanShareUnis;
  protected CheckBox CleanAutorunUnis;
  protected CheckBox CleanDriverUnis;
  protected TextBox IomtCleanupDays;
  protected CheckBoxList SetLastSeenForIndirectScans;
  protected CheckBox KEEPSCANLOGS;
  protected CheckBox DELETESCANLOGS;
  protected TextBox KEEPSCANLOGSDAYS;
  protected CheckBox enableProxy;
  protected TextBox proxyName;
  protected TextBox proxyPort;
  protected TextBox ProxyTimeout;
  protected CheckBox enableProxyAuth;
  protected TextBox proxyLogin;
  protected TextBox proxyPassword;
  protected Literal proxyhash;
  protected TextBox proxyDomain;
  protected CheckBox chkscanevwarning;
  protected CheckBox chkscanevinformation;
  protected CheckBox chkscanevsuccess;
  protected CheckBox chkscanevfailure;
  protected TextBox Listenport;
  protected TextBox ConcurrentThreads;
  protected TextBox IPscanThreads;
  protected TextBox MaxDeploymentThreads;
  protected CheckBox UseFileEncryption;
  protected TextBox NumberOfDevicesToSetInterfaceAsUplink;
  protected CheckBox renamedComputerDetection;
  protected CheckBox renamedComputerDetectionWithoutMac;
  protected CheckBox fallbackScanning;
  /// <summary>
  /// Hides the base Profile with a typed view that is recomputed on every access; the cast throws
  /// InvalidCastException if the context's profile is not a DefaultProfile.
  /// </summary>
  protected new DefaultProfile Profile => (DefaultProfile)Context.Profile;
  /// <summary>
  /// Same typed hiding for the application instance, with the same cast failure if the running
  /// application object is not a global_asax.
  /// </summary>
  protected new global_asax ApplicationInstance => (global_asax)Context.ApplicationInstance;

  public string ServerName;
  public bool ServerDown;
  /// <summary>
  /// Unlike the two lists below, Servers starts as null, so it remains null if the loader never
  /// assigns it.
  /// </summary>
  public List<ScanServer> Servers;
  /// <summary>
  /// Initialised to empty lists so they are non-null even if the loader leaves them alone; passing
  /// them by ref also lets the loader replace them outright.
  /// </summary>
  public List<WarrantyApiKey> WarrantyApiKeys = new List<WarrantyApiKey>();
  public List<InvalidWarrantySerial> InvalidWarrantySerials = new List<InvalidWarrantySerial>();
  public bool HasCloudConfiguration;
  public bool MigrateToNetworkDiscovery;
  public LS.Enums.BlockInOnPrem BlockInOnPrem;

  protected void Page_Load(object sender, EventArgs e)
  {
    // Runs before any data is loaded, so the loader is only reached once this permission check has
    // returned.
    LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Security);
    // Every argument is passed by ref, so the loader writes straight into this page's fields; any
    // it skips keep their defaults: null for ServerName, false for the flags and the default enum
    // value for BlockInOnPrem.
    LS.CF.DatabaseServer.Load(ref ServerName, ref Servers, ref ServerDown, ref HasCloudConfiguration,
      ref MigrateToNetworkDiscovery, ref BlockInOnPrem,
      ref WarrantyApiKeys, ref InvalidWarrantySerials);
  }
}
