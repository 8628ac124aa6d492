namespace LS.Controllers.WindowsCluster
{
    /// <summary>One asset source's logic over its repositories, handed to AssetController (the user page's General tab builds it).</summary>
    public class WindowsClusterController
    {
        private readonly LS.DAL.Windows.WindowsClusterRepository _repository0;

        public WindowsClusterController(LS.DAL.Windows.WindowsClusterRepository repository0) { _repository0 = repository0; }
    }
}
