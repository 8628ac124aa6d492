using System;

namespace LS.Models.LsAgent
{
    /// <summary>The installation's agent relay (tblEchoRelayConfig, the row the scanning service makes at its first start and its
    /// relay job keeps): the scanning server that talks to the relay, whether it is on, the requests the page makes of the relay job
    /// (validation, override, disable), whether an override is offered, the agent key once enabled, and the relay's last error.</summary>
    public class LsAgentRelayConfig
    {
        public string ServerName { get; set; }
        public bool Enabled { get; set; }
        public bool RequestValidation { get; set; }
        public bool RequestOverride { get; set; }
        public bool OverrideAvailable { get; set; }
        public Guid? AgentKey { get; set; }
        public string RelayErrorMessage { get; set; }
    }
}
