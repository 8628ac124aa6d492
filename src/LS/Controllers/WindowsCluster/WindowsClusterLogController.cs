namespace LS.Controllers.WindowsCluster
{
    /// <summary>One asset source's logic over its repositories, handed to AssetController (the user page's General tab builds it).</summary>
    public class WindowsClusterLogController
    {
        private readonly LS.DAL.Windows.WindowsClusterLogRepository _repository0;

        public WindowsClusterLogController(LS.DAL.Windows.WindowsClusterLogRepository repository0) { _repository0 = repository0; }
    }
}
