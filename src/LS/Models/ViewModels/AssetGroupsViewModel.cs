using System.Data;

namespace LS.Models.ViewModels
{
    /// <summary>What the asset groups page (configuration/Assetgroups/Default.aspx) shows.</summary>
    public class AssetGroupsViewModel
    {
        /// <summary>The built-in group every asset is in (AssetGroupID 0): AssetGroupID, AssetGroup, NumberOfAssets.</summary>
        public DataTable AssetStandardGroups { get; set; }
        /// <summary>Static groups (assets added by hand): AssetGroupID, AssetGroup, NumberOfAssets.</summary>
        public DataTable AssetGroups { get; set; }
        /// <summary>Dynamic groups (assets by filter): AssetGroupID, AssetGroup.</summary>
        public DataTable AssetGroupsDynamic { get; set; }
        /// <summary>Asset types for the type filter of the assets-in-group list: AssetType, AssetTypename.</summary>
        public DataTable AssetTypes { get; set; }
        /// <summary>The installation moved to network discovery (TsysConfig.MigrateToNetworkDiscovery set): IP locations are read-only.</summary>
        public bool MigrateToNetworkDiscovery { get; set; }
        /// <summary>This web server's machine name (the AD import of IP ranges runs on it).</summary>
        public string Servername { get; set; }
    }
}
