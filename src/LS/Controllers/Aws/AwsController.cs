namespace LS.Controllers.Aws
{
    /// <summary>One asset source's logic over its repositories, handed to AssetController (the user page's General tab builds it).</summary>
    public class AwsController
    {
        private readonly LS.DAL.Aws.AwsRepository _repository0;

        public AwsController(LS.DAL.Aws.AwsRepository repository0) { _repository0 = repository0; }
    }
}
