using System.Data;

namespace LS.DAL
{
    /// <summary>Data access of one asset source, handed to AssetController (the user page's General tab builds it) and to
    /// VCenterGuestController; its queries come with the pages that run them.</summary>
    public class VmwareRepository
    {
        // WR-2: the VMware guest page (configvmwareguest.aspx)
        public DataTable GetGuestByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT tblVmwareGuest.*, tblAssetCustom.Lastchanged AS AssetLastchanged FROM tblVmwareGuest" +
                              " LEFT JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblVmwareGuest.AssetID WHERE tblVmwareGuest.AssetID = @assetId",
                DB.NewDBParameter("@assetId", assetId));

        // WR-3: the VMware summary of the asset page (Asset/Summary/VmwareSummaryData.aspx)
        private const string Hosts =
            "SELECT i.VmwareID AS VmwareId, i.AssetID AS AssetId, a.AssetName AS Hostname, t.AssetTypeIcon10 AS Icon, i.Version, i.BiosVersion, i.BiosDate," +
            " i.DatacenterID AS DatacenterId, dc.Name AS DatacenterName, i.EsxiClusterID AS EsxiClusterId, c.Name AS EsxiClusterName, i.MemorySize," +
            " i.DomainName, i.NumCpuCores, (SELECT COUNT(*) FROM tblVmwareGuest g WHERE g.HostID = i.VmwareID) AS NumGuests," +
            " IFNULL(i.PowerState, '') AS PowerState, IFNULL(i.ConnectionState, '') AS ConnectionState, a.Lastseen, a.Lasttried, ac.Lastchanged" +
            " FROM tblVmwareInfo i JOIN tblAssets a ON a.AssetID = i.AssetID LEFT JOIN tblAssetCustom ac ON ac.AssetID = i.AssetID LEFT JOIN tsysAssetTypes t ON t.AssetType = a.Assettype" +
            " LEFT JOIN tblVmwareDatacenters dc ON dc.DatacenterID = i.DatacenterID LEFT JOIN tblVmwareEsxiClusters c ON c.Id = i.EsxiClusterID";

        private const string Datastores =
            "SELECT d.*, dc.Name AS DatacenterName, dsc.Name AS DatastoreClusterName FROM tblVmwareDatastores d" +
            " LEFT JOIN tblVmwareDatacenters dc ON dc.DatacenterID = d.DatacenterID" +
            " LEFT JOIN tblVmwareDatastoreClusters dsc ON dsc.DatastoreClusterID = d.DatastoreClusterID";

        private const string HostClusters =
            "SELECT c.*, c.Id AS EsxiClusterID, dc.Name AS DatacenterName FROM tblVmwareEsxiClusters c" +
            " LEFT JOIN tblVmwareDatacenters dc ON dc.DatacenterID = c.DatacenterID";

        // a host's network devices with the switch port each MAC address was last seen on directly
        private const string Networks =
            "SELECT n.NetworkType, n.Name AS name, n.IpAddress AS ipaddress, n.Subnet AS subnet, n.Mac AS mac, n.Ipv6Addresses AS IPv6Addresses," +
            " n.Speed, n.Mtu, n.Lastchanged AS lastchanged, switch.AssetID AS switchassetid, switch.AssetName AS switchassetname, tblSNMPInfo.Portname," +
            " tblSNMPAssetMac.IfIndex AS ifIndex, tblSNMPInfo.IfDescription, tblSNMPInfo.ifName, tblSNMPInfo.ifAlias, tblSNMPAssetMac.LastSeen" +
            " FROM tblVmwareNetwork n LEFT JOIN tblSNMPAssetMac ON tblSNMPAssetMac.AssetMacAddress = n.Mac AND tblSNMPAssetMac.IndirectlyConnected = 0" +
            " LEFT JOIN tblSNMPInfo ON tblSNMPInfo.AssetID = tblSNMPAssetMac.AssetID AND tblSNMPInfo.IfIndex = tblSNMPAssetMac.IfIndex" +
            " LEFT JOIN tblAssets AS switch ON switch.AssetID = tblSNMPAssetMac.AssetID";

        private const string VCenterDatacenters = "(SELECT DatacenterID FROM tblVmwareDatacenters WHERE VcenterID = @vcenterId)";

        private static IDbDataParameter P(string name, object value) => DB.NewDBParameter(name, value);

        public DataTable GetGuestNetworks(int guestId) =>
            DB.ExecuteDataset("SELECT * FROM tblVmwareGuestNetwork WHERE GuestId = @guestId ORDER BY Name, Id", P("@guestId", guestId));

        public DataTable GetGuestSnapshots(int guestId) =>
            DB.ExecuteDataset("SELECT * FROM tblVmwareGuestSnapShots WHERE GuestId = @guestId ORDER BY CreateTime", P("@guestId", guestId));

        public DataTable GetHostByAssetId(int assetId) => DB.ExecuteDataset(Hosts + " WHERE i.AssetID = @assetId", P("@assetId", assetId));

        public DataTable GetHostsByVCenterId(int vcenterId) =>
            DB.ExecuteDataset(Hosts + " WHERE i.DatacenterID IN " + VCenterDatacenters + " ORDER BY a.AssetName", P("@vcenterId", vcenterId));

        public DataTable GetGuestsByHostId(int hostId, bool orderByName) =>
            DB.ExecuteDataset("SELECT g.GuestID AS Id, g.AssetID AS AssetId, g.HostID AS HostId, g.GuestFullName, IFNULL(g.IsRunning, '') AS IsRunning," +
                              " IFNULL(g.ToolsRunningStatus, '') AS ToolsRunningStatus, IFNULL(g.ToolsVersionStatus, '') AS ToolsVersionStatus," +
                              " CAST(g.MemorySizeMb AS SIGNED) AS Memory, g.NumCpu AS CpuCount, a.AssetName AS Name, IFNULL(tsysOS.Image, t.AssetTypeIcon10) AS Icon," +
                              " a.Domain, a.Lastseen AS LastSeen, a.Lasttried AS LastTried, ac.Lastchanged AS LastChanged," +
                              " CASE WHEN a.AssetID IS NULL THEN 0 ELSE 1 END AS `Show`" +
                              " FROM tblVmwareGuest g LEFT JOIN tblAssets a ON a.AssetID = g.AssetID LEFT JOIN tblAssetCustom ac ON ac.AssetID = g.AssetID LEFT JOIN tsysAssetTypes t ON t.AssetType = a.Assettype" +
                              " LEFT JOIN tsysOS ON tsysOS.OScode = a.OScode WHERE g.HostID = @hostId" + (orderByName ? " ORDER BY a.AssetName" : ""),
                P("@hostId", hostId));

        public DataTable GetDatastoresByHostId(int hostId, bool orderByName) =>
            DB.ExecuteDataset(Datastores + " WHERE d.HostID = @hostId" + (orderByName ? " ORDER BY d.Name" : ""), P("@hostId", hostId));

        // one row per datastore (InternalKey) of the vCenter's datacenters
        public DataTable GetDatastoresByVCenterId(int vcenterId) =>
            DB.ExecuteDataset(Datastores + " WHERE d.DatastoreID IN (SELECT MIN(DatastoreID) FROM tblVmwareDatastores WHERE DatacenterID IN " +
                              VCenterDatacenters + " GROUP BY InternalKey) ORDER BY d.Name", P("@vcenterId", vcenterId));

        // the datastores more than one host holds: their key and each holding host's asset
        public DataTable GetDuplicateDataStoreIdAssetIdCombination() =>
            DB.ExecuteDataset("SELECT d.InternalKey, i.AssetID, a.AssetName FROM tblVmwareDatastores d JOIN tblVmwareInfo i ON i.VmwareID = d.HostID" +
                              " JOIN tblAssets a ON a.AssetID = i.AssetID WHERE d.InternalKey IN" +
                              " (SELECT InternalKey FROM tblVmwareDatastores GROUP BY InternalKey HAVING COUNT(DISTINCT HostID) > 1)");

        public DataTable GetNetworksByHostId(int hostId) =>
            DB.ExecuteDataset(Networks + " WHERE n.HostID = @hostId ORDER BY n.NetworkType, n.Name, n.IpAddress", P("@hostId", hostId));

        public DataTable GetNetworksByVCenterId(int vcenterId) =>
            DB.ExecuteDataset(Networks + " WHERE n.HostID IN (SELECT VmwareID FROM tblVmwareInfo WHERE DatacenterID IN " + VCenterDatacenters + ")" +
                              " ORDER BY n.NetworkType, n.Name, n.IpAddress", P("@vcenterId", vcenterId));

        public DataTable GetHostClusterById(int clusterId) => DB.ExecuteDataset(HostClusters + " WHERE c.Id = @id", P("@id", clusterId));

        public DataTable GetHostClustersByVCenterId(int vcenterId) =>
            DB.ExecuteDataset(HostClusters + " WHERE c.DatacenterID IN " + VCenterDatacenters + " ORDER BY c.Name", P("@vcenterId", vcenterId));

        public DataTable GetDatastoreClustersByVCenterId(int vcenterId) =>
            DB.ExecuteDataset("SELECT c.*, dc.Name AS DatacenterName FROM tblVmwareDatastoreClusters c" +
                              " LEFT JOIN tblVmwareDatacenters dc ON dc.DatacenterID = c.DatacenterID WHERE c.DatacenterID IN " + VCenterDatacenters +
                              " ORDER BY c.Name", P("@vcenterId", vcenterId));

        public DataTable GetDataCenterById(int datacenterId) =>
            DB.ExecuteDataset("SELECT * FROM tblVmwareDatacenters WHERE DatacenterID = @id", P("@id", datacenterId));

        public DataTable GetDataCentersByVCenterId(int vcenterId, bool orderByName) =>
            DB.ExecuteDataset("SELECT * FROM tblVmwareDatacenters WHERE VcenterID = @vcenterId" + (orderByName ? " ORDER BY Name" : ""),
                P("@vcenterId", vcenterId));

        /// <summary>The product info an ESXi host (tblVmwareInfo.VmwareID) reports of itself.</summary>
        public DataTable GetProductInfoByHostId(int hostId) =>
            DB.ExecuteDataset("SELECT p.Id, IFNULL(p.VcenterID, 0) AS VCenterID, p.Name, p.FullName, p.Vendor, p.Version, p.Build, p.ApiType, p.ApiVersion," +
                              " p.LicenseProductName, p.LicenseProductVersion, p.LocaleBuild, p.LocaleVersion, IFNULL(p.OsType, '') AS OsType, p.ProductLineId" +
                              " FROM tblVmwareProductInfo p WHERE p.HostID = @hostId", P("@hostId", hostId));

        public DataTable GetProductInfoByVCenterAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT p.Id, v.VcenterID AS VCenterID, p.Name, p.FullName, p.Vendor, p.Version, p.Build, p.ApiType, p.ApiVersion," +
                              " p.LicenseProductName, p.LicenseProductVersion, p.LocaleBuild, p.LocaleVersion, IFNULL(p.OsType, '') AS OsType, p.ProductLineId" +
                              " FROM tblVmwareVcenters v JOIN tblVmwareProductInfo p ON p.VcenterID = v.VcenterID WHERE v.AssetID = @assetId",
                P("@assetId", assetId));
    }
}
