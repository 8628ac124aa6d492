using System.Collections.Generic;
using LS.DAL;
using LS.Models.LsAgent;

namespace LS.Controllers
{
    /// <summary>The agent (LsAgent) groups and relay the agent pages show (Scanning/Echo).</summary>
    public class LsAgentController
    {
        public LsAgentRepository Repository { get; }

        public LsAgentController(LsAgentRepository repository) => Repository = repository;

        public List<LsAgentGroup> GetLsAgentGroups() => Repository.GetGroups();

        public LsAgentRelayConfig GetLsAgentRelayConfig() => Repository.GetRelayConfig();
    }
}
