namespace LS.Controllers.HyperV
{
    /// <summary>One asset source's logic over its repositories, handed to AssetController (the user page's General tab builds it).</summary>
    public class HyperVLogController
    {
        private readonly LS.DAL.HyperV.HyperVLogRepository _repository0;

        public HyperVLogController(LS.DAL.HyperV.HyperVLogRepository repository0) { _repository0 = repository0; }
    }
}
