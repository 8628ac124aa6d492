namespace LS.Controllers.WindowsCluster
{
    /// <summary>One asset source's logic over its repositories, handed to AssetController (the user page's General tab builds it).</summary>
    public class WindowsClusterNodeController
    {
        private readonly LS.DAL.Windows.WindowsClusterNodeRepository _repository0;

        public WindowsClusterNodeController(LS.DAL.Windows.WindowsClusterNodeRepository repository0) { _repository0 = repository0; }
    }
}
