// The first-run pages ask it whether the installation is still in its first run (Firstrun/*.aspx).
using LS.DAL;

namespace LS.Controllers
{
    public class ConfigController
    {
        private readonly ConfigRepository _repository;

        public ConfigController(ConfigRepository repository)
        {
            _repository = repository;
        }

        public bool IsFirstRun() => _repository.IsFirstRun();
    }
}
