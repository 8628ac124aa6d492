/*
 * Checks that the current user may read assets, then fills the public Networks table for the asset
 * named by the "assetid" query value and reads the cached licence into Licence, so the page markup
 * can render both. All the work happens in Page_Load, which builds its own controller on each
 * request.
 */
using LS;
using Enums = LS.Enums;
using LS.Controllers;
using LS.DAL;
using System;
using System.Data;

/// <summary>
/// Hack: A page that loads the Aws network without showing the 1000 row limitation, to be used in long summary view
/// </summary>
public partial class Asset_Aws_Network : NoViewStatePage
{

    /// <summary>
    /// The network DataTable containing the network information
    /// </summary>
    public DataTable Networks;

    /// <summary>
    /// Current licensing status
    /// </summary>
    public License Licence;

    /// <summary>
    /// Loads the Networks DataTable with all network information
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check runs before any data is loaded, so no network query is made for a
        // user without asset read rights.
        User.Current().CheckRoleRedirect(Enums.Permission.AssetsRead);
        // The AssetController constructor takes every repository and sub-controller listed here,
        // each created new, although only one of its methods is called.
        var assetController = new AssetController(new AssetRepository(), new VmwareRepository(), new LsAgentRepository(), new AssetMacAddressRepository(), new OidRepository(), new LS.Controllers.Azure.AzureController(new AzureRepository()), new LS.Controllers.Intune.IntuneController(new LS.DAL.IntuneRepository()), new LS.Controllers.Aws.AwsController(new LS.DAL.Aws.AwsRepository()), new AssetRelationController(new AssetRelationRepository()), new LS.Controllers.ChromeOs.ChromeOsController(new ChromeOsRepository()), new LS.Controllers.WindowsCluster.WindowsClusterNodeController(new LS.DAL.Windows.WindowsClusterNodeRepository()), new LS.Controllers.WindowsCluster.WindowsClusterLogController(new LS.DAL.Windows.WindowsClusterLogRepository()), new LS.Controllers.WindowsCluster.WindowsClusterController(new LS.DAL.Windows.WindowsClusterRepository()), new LS.Controllers.HyperV.HyperVGuestController(new LS.DAL.HyperV.HyperVGuestRepository(), new LS.DAL.Windows.WindowsClusterLogRepository(), new LS.DAL.HyperV.HyperVLogRepository()), new LS.Controllers.HyperV.HyperVLogController(new LS.DAL.HyperV.HyperVLogRepository()), new LS.Controllers.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemController(new LS.DAL.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemRepository()), new LS.Controllers.Sccm.SccmController(new SccmRepository()), new LS.Controllers.AzureAdController(new LS.DAL.AzureAdRepository()), new LS.Controllers.CertificateController(new LS.DAL.CertificateRepository()), new LS.Controllers.OtController(new OtRepository()), new MacOsRepository(), new LinuxSystemRepository());
        // Convert.ToInt32 turns a missing (null) "assetid" into 0 and throws FormatException for
        // non-numeric text.
        Networks = assetController.LoadLimitedNetworkInfo(Convert.ToInt32(Request["assetid"]));
        // The cached entry is cast directly, so an entry of another type throws
        // InvalidCastException.
        Licence = (License)LS.Controllers.CacheController.GetFromCache(Enums.CacheItem.LsLicence);
    }

}
