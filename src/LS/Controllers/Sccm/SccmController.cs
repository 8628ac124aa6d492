namespace LS.Controllers.Sccm
{
    /// <summary>One asset source's logic over its repositories, handed to AssetController (the user page's General tab builds it).</summary>
    public class SccmController
    {
        private readonly LS.DAL.SccmRepository _repository0;

        public SccmController(LS.DAL.SccmRepository repository0) { _repository0 = repository0; }
    }
}
