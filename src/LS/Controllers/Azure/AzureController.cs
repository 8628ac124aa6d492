namespace LS.Controllers.Azure
{
    /// <summary>One asset source's logic over its repositories, handed to AssetController (the user page's General tab builds it).</summary>
    public class AzureController
    {
        private readonly LS.DAL.AzureRepository _repository0;

        public AzureController(LS.DAL.AzureRepository repository0) { _repository0 = repository0; }
    }
}
