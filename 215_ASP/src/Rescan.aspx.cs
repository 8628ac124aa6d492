/*
 * Rescan page. It requires the ConfigureScanning permission, then wires up an AssetController by
 * hand from new repository and controller instances. It passes that controller, with a
 * ScanningTargetRepository, to LS.WS.Rescan.Load. Every dependency is built anew on each request,
 * and nothing is shared between loads.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Security;
using LS.WS;
public partial class Rescan : LS.NoViewStatePage
{
	protected void Page_Load(object sender, EventArgs e) {
		User.Current().CheckRoleRedirect(Permission.ConfigureScanning);

		// The arguments are positional, so their order must match the AssetController constructor.
		// HyperVGuestController gets three repositories of its own, including a separate
		// WindowsClusterLogRepository and HyperVLogRepository instance.
		var assetController = new AssetController(new AssetRepository(), new VmwareRepository(), new LsAgentRepository(), new AssetMacAddressRepository(), new OidRepository(), new LS.Controllers.Azure.AzureController(new AzureRepository()), new LS.Controllers.Intune.IntuneController(new IntuneRepository()), new LS.Controllers.Aws.AwsController(new LS.DAL.Aws.AwsRepository()), 
			new AssetRelationController(new AssetRelationRepository()), new LS.Controllers.ChromeOs.ChromeOsController(new ChromeOsRepository()), new LS.Controllers.WindowsCluster.WindowsClusterNodeController(new LS.DAL.Windows.WindowsClusterNodeRepository()), new LS.Controllers.WindowsCluster.WindowsClusterLogController(new LS.DAL.Windows.WindowsClusterLogRepository()), new LS.Controllers.WindowsCluster.WindowsClusterController(new LS.DAL.Windows.WindowsClusterRepository()), new LS.Controllers.HyperV.HyperVGuestController(new LS.DAL.HyperV.HyperVGuestRepository(), 
			new LS.DAL.Windows.WindowsClusterLogRepository(), new LS.DAL.HyperV.HyperVLogRepository()), new LS.Controllers.HyperV.HyperVLogController(new LS.DAL.HyperV.HyperVLogRepository()), new LS.Controllers.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemController(new LS.DAL.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemRepository()), new LS.Controllers.Sccm.SccmController(new SccmRepository()), new LS.Controllers.AzureAdController(new AzureAdRepository()), new CertificateController(new CertificateRepository()), 
			new OtController(new OtRepository()), new MacOsRepository(), new LinuxSystemRepository());
		
	    var scanningTargetRepository = new ScanningTargetRepository();

		// Load gets its controller and repository from here instead of creating them itself.
		LS.WS.Rescan.Load(sender, e, assetController, scanningTargetRepository);
	}
}
