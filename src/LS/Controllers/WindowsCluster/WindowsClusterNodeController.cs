namespace LS.Controllers.WindowsCluster
{
    /// <summary>One asset source's logic over its repositories, handed to AssetController (the user page's General tab builds it); the
    /// Windows cluster sections (Asset/WindowsCluster/SummarySections) find an asset's node and the cluster's nodes through it.</summary>
    public class WindowsClusterNodeController
    {
        private readonly LS.DAL.Windows.WindowsClusterNodeRepository _repository0;

        public WindowsClusterNodeController() : this(new LS.DAL.Windows.WindowsClusterNodeRepository()) { }

        public WindowsClusterNodeController(LS.DAL.Windows.WindowsClusterNodeRepository repository0) { _repository0 = repository0; }

        /// <summary>The node that is asset <paramref name="assetId"/> (null when it is none), with its cluster when
        /// <paramref name="includeWindowsCluster"/>.</summary>
        public global::LS.Models.WindowsCluster.WindowsClusterNode GetWindowsClusterNodeByAssetId(int assetId, bool includeWindowsCluster)
        {
            var node = System.Linq.Enumerable.FirstOrDefault(Utils.DataTableToList<global::LS.Models.WindowsCluster.WindowsClusterNode>(_repository0.GetWindowsClusterNodeByAssetId(assetId)));
            if (node != null && includeWindowsCluster)
                node.WindowsCluster = System.Linq.Enumerable.FirstOrDefault(Utils.DataTableToList<global::LS.Models.WindowsCluster.WindowsCluster>(_repository0.GetWindowsCluster(node.WindowsClusterId)));
            return node;
        }

        /// <summary>The cluster's nodes as the cluster information section lists them: the node's asset ("cluster node"), its IP
        /// address, operating system and last scan, with AssetId for the link.</summary>
        public System.Data.DataTable GetWindowsClusterNodesByWindowsClusterId(int windowsClusterId) => _repository0.GetWindowsClusterNodesByWindowsClusterId(windowsClusterId);
    }
}
