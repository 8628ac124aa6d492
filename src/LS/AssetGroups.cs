using System;
using LS.Models.ViewModels;

namespace LS
{
    /// <summary>The asset groups page (configuration/Assetgroups/Default.aspx): groups of tblAssetGroups with their member counts
    /// (tblAssetGroupLink; the scanning service links every asset to group 0, the built-in default group).</summary>
    public static class AssetGroups
    {
        public static AssetGroupsViewModel Load() => new AssetGroupsViewModel
        {
            AssetStandardGroups = DB.ExecuteDataset("SELECT 0 AS AssetGroupID, 'Default group' AS AssetGroup, COUNT(*) AS NumberOfAssets FROM tblAssetGroupLink WHERE AssetGroupID = 0"),
            AssetGroups = DB.ExecuteDataset("SELECT g.AssetGroupID, g.AssetGroup, (SELECT COUNT(*) FROM tblAssetGroupLink l WHERE l.AssetGroupID = g.AssetGroupID) AS NumberOfAssets " +
                                            "FROM tblAssetGroups g WHERE g.AssetGroupID <> 0 AND IFNULL(g.Dynamic, 0) = 0 ORDER BY g.AssetGroup"),
            AssetGroupsDynamic = DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups WHERE Dynamic = 1 ORDER BY AssetGroup"),
            AssetTypes = DB.ExecuteDataset("SELECT AssetType, AssetTypename FROM tsysAssetTypes ORDER BY AssetTypename"),
            MigrateToNetworkDiscovery = !(DB.ExecuteScalar("SELECT MigrateToNetworkDiscovery FROM TsysConfig") is DBNull || DB.ExecuteScalar("SELECT MigrateToNetworkDiscovery FROM TsysConfig") == null),
            Servername = Environment.MachineName,
        };
    }
}
