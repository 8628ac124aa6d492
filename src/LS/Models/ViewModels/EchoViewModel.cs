using System.Collections.Generic;
using System.Data;
using LS.Models.LsAgent;

namespace LS.Models.ViewModels
{
    /// <summary>What the agent (LsAgent) pages show (Scanning/Echo): the groups, the group a dialog is about with its agents, the
    /// scanning servers and schedules to pick, a page of a group's agents (Assets, TotalAssets, Page, Sort, Order), the agents'
    /// versions, and the relay configuration.</summary>
    public class EchoViewModel
    {
        public List<LsAgentGroup> EchoAssetGroups { get; set; } = new List<LsAgentGroup>();
        public List<LsAgentGroup> Groups { get; set; } = new List<LsAgentGroup>();
        public LsAgentGroup Group { get; set; }
        public List<string> GroupAssets { get; set; } = new List<string>();
        public List<LsAgentGroupUrl> Urls { get; set; } = new List<LsAgentGroupUrl>();
        public DataTable Schedules { get; set; } = new DataTable();
        public DataTable Scanservers { get; set; } = new DataTable();
        public string MinVersion { get; set; }
        public string CurrentVersion { get; set; }
        public DataTable Assets { get; set; } = new DataTable();
        public int TotalAssets { get; set; }
        public int Page { get; set; } = 1;
        public int Sort { get; set; } = 2;
        public string Order { get; set; } = "ASC";
        public LsAgentRelayConfig RelayConfig { get; set; }
        public Dictionary<string, object> Config { get; set; } = new Dictionary<string, object>();
    }
}
