// The asset logic over every asset source's controller and repository (the user page's General tab builds it to link
// a local account to its computer).
using System;
using System.Web;
using LS.DAL;

namespace LS.Controllers
{
    public class AssetController
    {
        private readonly AssetRepository _assetRepository;

        public AssetController(AssetRepository assetRepository, VmwareRepository vmwareRepository, LsAgentRepository lsAgentRepository,
            AssetMacAddressRepository assetMacAddressRepository, OidRepository oidRepository, Azure.AzureController azureController,
            Intune.IntuneController intuneController, Aws.AwsController awsController, AssetRelationController assetRelationController,
            ChromeOs.ChromeOsController chromeOsController, WindowsCluster.WindowsClusterNodeController windowsClusterNodeController,
            WindowsCluster.WindowsClusterLogController windowsClusterLogController, WindowsCluster.WindowsClusterController windowsClusterController,
            HyperV.HyperVGuestController hyperVGuestController, HyperV.HyperVLogController hyperVLogController,
            VMwareWorkspaceOneUem.VMwareWorkspaceOneUemController workspaceOneUemController, Sccm.SccmController sccmController,
            AzureAdController azureAdController, CertificateController certificateController, OtController otController,
            MacOsRepository macOsRepository, LinuxSystemRepository linuxSystemRepository)
        {
            _assetRepository = assetRepository;
        }

        /// <summary>A link to the asset page of asset <paramref name="assetId"/>, showing its name; empty when there is no such asset.</summary>
        /// <summary>The number of assets the licence counts (every asset, as the asset pages count them).</summary>
        public int GetLicensedAssetCount() => Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets"));

        // WR-13: the asset performance pages
        /// <summary>The asset's type (tblAssets.Assettype; -1 Windows); 0 for no such asset.</summary>
        public int GetAssetType(int assetId) =>
            Convert.ToInt32(DB.ExecuteScalar("SELECT Assettype FROM tblAssets WHERE AssetID = @id", DB.NewDBParameter("@id", assetId)));

        /// <summary>The asset's name; "" for no such asset.</summary>
        public string GetAssetName(int assetId) =>
            Convert.ToString(DB.ExecuteScalar("SELECT AssetName FROM tblAssets WHERE AssetID = @id", DB.NewDBParameter("@id", assetId))) ?? "";

        public string GetAssetLink(int assetId)
        {
            var name = DB.ExecuteScalar("SELECT AssetName FROM tblAssets WHERE AssetID = @id", DB.NewDBParameter("@id", assetId));
            if (name == null || name is DBNull) return "";
            return "<a href=\"" + General.PathPrefix() + "asset.aspx?AssetID=" + assetId + "\" class=\"popup\" rel=\"" + assetId + "\">" + HttpUtility.HtmlEncode(name.ToString()) + "</a>";
        }
    }
}
