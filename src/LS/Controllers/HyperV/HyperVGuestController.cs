namespace LS.Controllers.HyperV
{
    /// <summary>One asset source's logic over its repositories, handed to AssetController (the user page's General tab builds it).</summary>
    public class HyperVGuestController
    {
        private readonly LS.DAL.HyperV.HyperVGuestRepository _repository0;
        private readonly LS.DAL.Windows.WindowsClusterLogRepository _repository1;
        private readonly LS.DAL.HyperV.HyperVLogRepository _repository2;

        public HyperVGuestController(LS.DAL.HyperV.HyperVGuestRepository repository0, LS.DAL.Windows.WindowsClusterLogRepository repository1, LS.DAL.HyperV.HyperVLogRepository repository2) { _repository0 = repository0; _repository1 = repository1; _repository2 = repository2; }
    }
}
