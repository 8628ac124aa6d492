// The first-run pages ask it whether the installation is still in its first run (Firstrun/*.aspx).
using LS.DAL;

namespace LS.Controllers
{
    public class ConfigController
    {
        private readonly ConfigRepository _repository;

        public ConfigController() : this(new ConfigRepository()) { }

        public ConfigController(ConfigRepository repository)
        {
            _repository = repository;
        }

        public bool IsFirstRun() => _repository.IsFirstRun();

        /// <summary>The installation is being moved to network discovery (TsysConfig.MigrateToNetworkDiscovery is set): scanning settings are locked.</summary>
        public System.Collections.Generic.Dictionary<string, object> GetConfig(string[] columns) => _repository.GetConfig(columns);

        public bool GetIsMigratingToNetworkDiscovery() => _repository.IsMigratingToNetworkDiscovery();
    }
}
