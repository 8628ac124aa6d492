namespace LS.Controllers
{
    /// <summary>One asset source's logic over its repositories, handed to AssetController (the user page's General tab builds it).</summary>
    public class OtController
    {
        private readonly LS.DAL.OtRepository _repository0;

        public OtController(LS.DAL.OtRepository repository0) { _repository0 = repository0; }
    }
}
