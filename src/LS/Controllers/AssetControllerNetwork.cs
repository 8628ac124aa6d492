// The network sections of the asset page (Asset/Summary/Interfaces.aspx): the addresses the scans found on an asset, each
// with the switch port its MAC address was seen on directly (tblSNMPAssetMac, IndirectlyConnected = 0). Written as
// extensions of AssetController, which the user pages' batch keeps.
using System.Data;

namespace LS.Controllers
{
    public static class AssetControllerNetwork
    {
        // the switch port a MAC address (column expression <mac>) was last seen on directly
        private static string Connection(string mac) =>
            " LEFT JOIN tblSNMPAssetMac ON tblSNMPAssetMac.AssetMacAddress = " + mac + " AND tblSNMPAssetMac.IndirectlyConnected = 0" +
            " LEFT JOIN tblSNMPInfo ON tblSNMPInfo.AssetID = tblSNMPAssetMac.AssetID AND tblSNMPInfo.IfIndex = tblSNMPAssetMac.IfIndex" +
            " LEFT JOIN tblAssets AS switch ON switch.AssetID = tblSNMPAssetMac.AssetID";

        private const string ConnectionColumns = "switch.AssetID AS switchassetid, switch.AssetName AS switchassetname, tblSNMPInfo.Portname, " +
                                                 "tblSNMPAssetMac.IfIndex AS ifIndex, tblSNMPInfo.IfDescription, tblSNMPInfo.ifName, tblSNMPInfo.ifAlias, tblSNMPAssetMac.LastSeen";

        /// <summary>The interfaces a Linux scan found (tblLinuxNetworkDetection), by name.</summary>
        public static DataTable LoadLinuxNetworkInfo(this AssetController controller, int assetId) =>
            DB.ExecuteDataset("SELECT n.Name AS name, n.Ipv4 AS ipaddress, n.Ipv4, n.Ipv6, n.Subnetmask AS subnetmask, n.Mac AS mac, " + ConnectionColumns +
                              " FROM tblLinuxNetworkDetection AS n" + Connection("n.Mac") + " WHERE n.AssetID = @assetId ORDER BY n.Name, n.Ipv4",
                DB.NewDBParameter("@assetId", assetId));

        /// <summary>The network services a Mac scan found (tblMacNetwork), by name.</summary>
        public static DataTable LoadMacNetworkInfo(this AssetController controller, int assetId) =>
            DB.ExecuteDataset("SELECT n.Name, n.Ipv4 AS ipaddress, n.Ipv4Mask AS Subnetmask, n.Gateway AS gateway, n.Mac, " + ConnectionColumns +
                              " FROM tblMacNetwork AS n" + Connection("n.Mac") + " WHERE n.AssetID = @assetId ORDER BY n.Name, n.Ipv4",
                DB.NewDBParameter("@assetId", assetId));

        /// <summary>The address and MAC address of any asset (tblAssets), one row per switch port it was seen on.</summary>
        public static DataTable LoadLimitedNetworkInfo(this AssetController controller, int assetId) =>
            DB.ExecuteDataset("SELECT a.IPAddress AS ipaddress, a.Mac AS mac, " + ConnectionColumns +
                              " FROM tblAssets AS a" + Connection("a.Mac") + " WHERE a.AssetID = @assetId AND (a.IPAddress IS NOT NULL OR a.Mac IS NOT NULL)",
                DB.NewDBParameter("@assetId", assetId));
    }
}
