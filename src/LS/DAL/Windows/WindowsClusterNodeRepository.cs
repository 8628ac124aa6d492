namespace LS.DAL.Windows
{
    /// <summary>Data access of one asset source, handed to AssetController (the user page's General tab builds it); its queries come with the pages that run them.</summary>
    public class WindowsClusterNodeRepository
    {
        // WR-3 (W5): the Windows cluster sections (Asset/WindowsCluster/SummarySections)
        public System.Data.DataTable GetWindowsClusterNodeByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT WindowsClusterNodeId, WindowsClusterId, AssetId FROM tblWindowsClusterNode WHERE AssetId = @assetId ORDER BY WindowsClusterNodeId",
                DB.NewDBParameter("@assetId", assetId));

        public System.Data.DataTable GetWindowsCluster(int windowsClusterId) =>
            DB.ExecuteDataset("SELECT Id, Name, Domain FROM tblWindowsCluster WHERE Id = @id", DB.NewDBParameter("@id", windowsClusterId));

        public System.Data.DataTable GetWindowsClusterNodesByWindowsClusterId(int windowsClusterId) =>
            DB.ExecuteDataset("SELECT a.AssetName AS `cluster node`, a.IPAddress AS `IP address`, a.Domain, a.Lastseen AS `Last seen`, a.AssetID AS AssetId " +
                "FROM tblWindowsClusterNode n INNER JOIN tblAssets a ON a.AssetID = n.AssetId WHERE n.WindowsClusterId = @id ORDER BY a.AssetName",
                DB.NewDBParameter("@id", windowsClusterId));
    }
}
