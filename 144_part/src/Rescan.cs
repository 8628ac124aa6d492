/*
 * Handles the rescan action. After a role check for the update-stats permission, it builds an
 * AssetController in which each asset source gets a newly created controller or repository. It
 * also creates a ScanningTargetRepository, then passes both to LS.WS.Rescan.Load. Nothing is
 * shared between requests, since each load creates its own object graph.
 */
using System;
using System.Security.Principal;
using System.Web;

[global::System.Serializable]
public class Rescan : global::LS.NoViewStatePage, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.SessionState.IReadOnlySessionState
{
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (global::System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return (global::ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(global::System.Object sender, global::System.EventArgs e)
    {
        // The check comes first, so the object graph below is built only after it returns.
        global::LS.User.Current().CheckRoleRedirect(global::LS.Enums.Permission.TotalView_UpdateStats_has_access);

        // The arguments follow the AssetController constructor's parameter order. Each controller
        // gets its own new repository. As a result, the HyperV guest controller holds
        // WindowsClusterLogRepository and HyperVLogRepository instances separate from the ones
        // given to WindowsClusterLogController and HyperVLogController.
        var assetController = new global::LS.Controllers.AssetController(new global::LS.DAL.AssetRepository(), new global::LS.DAL.VmwareRepository(), new global::LS.DAL.LsAgentRepository(), new global::LS.DAL.AssetMacAddressRepository(), new global::LS.DAL.OidRepository(), new global::LS.Controllers.Azure.AzureController(new global::LS.DAL.AzureRepository()), new global::LS.Controllers.Intune.IntuneController(new global::LS.DAL.IntuneRepository()), new global::LS.Controllers.Aws.AwsController(new global::LS.DAL.Aws.AwsRepository()), new global::LS.Controllers.AssetRelationController(new global::LS.DAL.AssetRelationRepository()), new global::LS.Controllers.ChromeOs.ChromeOsController(new global::LS.DAL.ChromeOsRepository()), new global::LS.Controllers.WindowsCluster.WindowsClusterNodeController(new global::LS.DAL.Windows.WindowsClusterNodeRepository()), new global::LS.Controllers.WindowsCluster.WindowsClusterLogController(new global::LS.DAL.Windows.WindowsClusterLogRepository()), new global::LS.Controllers.WindowsCluster.WindowsClusterController(new global::LS.DAL.Windows.WindowsClusterRepository()), new global::LS.Controllers.HyperV.HyperVGuestController(new global::LS.DAL.HyperV.HyperVGuestRepository(), new global::LS.DAL.Windows.WindowsClusterLogRepository(), new global::LS.DAL.HyperV.HyperVLogRepository()), new global::LS.Controllers.HyperV.HyperVLogController(new global::LS.DAL.HyperV.HyperVLogRepository()), new global::LS.Controllers.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemController(new global::LS.DAL.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemRepository()), new global::LS.Controllers.Sccm.SccmController(new global::LS.DAL.SccmRepository()), new global::LS.Controllers.AzureAdController(new global::LS.DAL.AzureAdRepository()), new global::LS.Controllers.CertificateController(new global::LS.DAL.CertificateRepository()), new global::LS.Controllers.OtController(new global::LS.DAL.OtRepository()), new global::LS.DAL.MacOsRepository(), new global::LS.DAL.LinuxSystemRepository());
        var scanningTargetRepository = new global::LS.DAL.ScanningTargetRepository();

        global::LS.WS.Rescan.Load((object) sender, e, assetController, scanningTargetRepository);
    }
}
