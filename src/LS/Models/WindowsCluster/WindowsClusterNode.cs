namespace LS.Models.WindowsCluster
{
    /// <summary>An asset as a node of a Windows cluster (tblWindowsClusterNode); the cluster's log is read through its nodes.</summary>
    public class WindowsClusterNode
    {
        public int WindowsClusterNodeId { get; set; }
        public int WindowsClusterId { get; set; }
        public int AssetId { get; set; }
        public WindowsCluster WindowsCluster { get; set; }
    }
}
