/*
 * Loads limited network information for an asset, together with the cached licence, for the AWS
 * network summary page. The asset controller is built with a repository or controller for each
 * source it works with, although this page calls only its network loader.
 */
using System;
using System.Data;
using LS;
using LS.Controllers;
using LS.Controllers.Aws;
using LS.Controllers.HyperV;
using LS.Controllers.VMwareWorkspaceOneUem;
using LS.Controllers.WindowsCluster;
using LS.DAL;
using LS.DAL.Aws;
using LS.DAL.HyperV;
using LS.DAL.VMwareWorkspaceOneUem;
using LS.DAL.Windows;
using LS.Enums;

public partial class Asset_Aws_Network : NoViewStatePage
{
    public System.Data.DataTable Networks;
    public License Licence;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.AssetBasics);

        // Every dependency is created anew on each request, and none is shared with other pages.
        var assetController = new AssetController(
            new AssetRepository(),
            new VmwareRepository(),
            new LsAgentRepository(),
            new AssetMacAddressRepository(),
            new OidRepository(), 
            new LS.Controllers.Azure.AzureController(new LS.DAL.AzureRepository()),
            new LS.Controllers.Intune.IntuneController(new LS.DAL.IntuneRepository()),
            new AwsController(new AwsRepository()),
            new AssetRelationController(new AssetRelationRepository()),
            new LS.Controllers.ChromeOs.ChromeOsController(new LS.DAL.ChromeOsRepository()),
            new WindowsClusterNodeController(new WindowsClusterNodeRepository()),
            new WindowsClusterLogController(new WindowsClusterLogRepository()),
            new WindowsClusterController(new WindowsClusterRepository()),
            new HyperVGuestController(new HyperVGuestRepository(), new WindowsClusterLogRepository(), new HyperVLogRepository()),
            new HyperVLogController(new HyperVLogRepository()),
            new VMwareWorkspaceOneUemController(new VMwareWorkspaceOneUemRepository()),
            new LS.Controllers.Sccm.SccmController(new LS.DAL.SccmRepository()),
            new LS.Controllers.AzureAdController(new LS.DAL.AzureAdRepository()),
            new LS.Controllers.CertificateController(new LS.DAL.CertificateRepository()),
            new LS.Controllers.OtController(new LS.DAL.OtRepository()),
            new LS.DAL.MacOsRepository(),
            new LS.DAL.LinuxSystemRepository()
        );
        // Convert.ToInt32 returns 0 for a missing "assetid" but throws on non-numeric text.
        Networks = assetController.LoadLimitedNetworkInfo(Convert.ToInt32(Request["assetid"]));
        Licence = (License)CacheController.GetFromCache(CacheItem.License); 
    }
}
