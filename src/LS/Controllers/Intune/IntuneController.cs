namespace LS.Controllers.Intune
{
    /// <summary>One asset source's logic over its repositories, handed to AssetController (the user page's General tab builds it).</summary>
    public class IntuneController
    {
        private readonly LS.DAL.IntuneRepository _repository0;

        public IntuneController(LS.DAL.IntuneRepository repository0) { _repository0 = repository0; }
    }
}
