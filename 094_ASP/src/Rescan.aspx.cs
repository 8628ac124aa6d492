/*
 * Restricts the page to FullSettingsMgmt users. For each request it builds an AssetController from
 * a fresh set of repositories and per-source controllers, then passes it with a new
 * ScanningTargetRepository to LS.WS.Rescan.Load. Nothing is kept between requests; every
 * dependency is constructed inside Page_Load.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.WS;
using Miletra.Utilities;
using LS.Controllers;
using LS.Controllers.Azure;
using LS.Controllers.Intune;
using LS.Controllers.Aws;
using LS.DAL;
using LS.DAL.Aws;
using LS.DAL.Windows;
using LS.IDAL.Windows;
using LS.Utils;
using Miletra.Utilities.ErrorHandling;
using LS.Controllers.ChromeOs;
using LS.Controllers.WindowsCluster;
using LS.Controllers.HyperV;
using LS.DAL.HyperV;
using LS.DAL.VMwareWorkspaceOneUem;
using LS.Controllers.VMwareWorkspaceOneUem;
using LS.Controllers.Sccm;
using LS.Controllers.SplunkEnterprise;
using LS.DAL.SplunkEnterprise;

public partial class Rescan : NoViewStatePage
{
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Placed first so the role check happens before any dependency is built.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.FullSettingsMgmt);
        // Arguments are matched by position, so their order must follow the AssetController
        // constructor. Each new expression yields its own instance. For example, the
        // WindowsClusterLogRepository and HyperVLogRepository given to HyperVGuestController are
        // separate from the ones passed to the other controllers.
        var assetController = new AssetController(
            new AssetRepository(),
            new VmwareRepository(),
            new LsAgentRepository(),
            new AssetMacAddressRepository(),
            new OidRepository(),
            new AzureController(new AzureRepository()),
            new IntuneController(new IntuneRepository()),
            new AwsController(new AwsRepository()),
            new AssetRelationController(new AssetRelationRepository()),
            new ChromeOsController(new ChromeOsRepository()),
            new WindowsClusterNodeController(new WindowsClusterNodeRepository()),
            new WindowsClusterLogController(new WindowsClusterLogRepository()),
            new WindowsClusterController(new WindowsClusterRepository()),
            new HyperVGuestController(new HyperVGuestRepository(), new WindowsClusterLogRepository(), new HyperVLogRepository()),
            new HyperVLogController(new HyperVLogRepository()),
            new VMwareWorkspaceOneUemController(new VMwareWorkspaceOneUemRepository()),
            new SccmController(new SccmRepository()),
            new AzureAdController(new AzureAdRepository()),
            new CertificateController(new CertificateRepository()),
            new OtController(new OtRepository()),
            new MacOsRepository(),
            new LinuxSystemRepository());

        // Created separately from the asset controller and passed alongside it to the loader.
        var scanningTargetRepository = new ScanningTargetRepository();
        LS.WS.Rescan.Load(sender, e, assetController, scanningTargetRepository);
    }

}
