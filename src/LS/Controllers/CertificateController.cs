namespace LS.Controllers
{
    /// <summary>One asset source's logic over its repositories, handed to AssetController (the user page's General tab builds it).</summary>
    public class CertificateController
    {
        private readonly LS.DAL.CertificateRepository _repository0;

        public CertificateController(LS.DAL.CertificateRepository repository0) { _repository0 = repository0; }
    }
}
