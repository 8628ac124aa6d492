using System.Data;
using LS.DAL;

namespace LS.Controllers.ChromeOs
{
    public class ChromeOsController
    {
        private readonly ChromeOsRepository _repository;

        public ChromeOsController(ChromeOsRepository repository) => _repository = repository;

        public DataTable GetChromeOsAssetsByEmail(string email) => _repository.GetChromeOsAssetsByEmail(email);
    }
}
