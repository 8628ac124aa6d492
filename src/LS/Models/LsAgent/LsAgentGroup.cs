using System;
using System.Collections.Generic;
using LS.Enums;

namespace LS.Models.LsAgent
{
    /// <summary>An agent (LsAgent) group (tblEchoGroups): its agents' rules the scanning service applies (exclusive, performance
    /// scanning, scanning server update), the schedule and auto-update, the scanning servers its agents send to (Urls, the group's
    /// own server first) and how many agents it has.</summary>
    public class LsAgentGroup
    {
        public Guid LsAgentGroupID { get; set; }
        public string Name { get; set; }
        public bool Default { get; set; }
        public LsAgentGroupState Status { get; set; }
        public bool AutoUpdate { get; set; }
        public bool? AllowPerformanceScanning { get; set; }
        public bool? IsExclusive { get; set; }
        public bool? ScanserverUpdate { get; set; }
        public int? ScheduleID { get; set; }
        public string ServerName { get; set; }
        public int NumberOfAssets { get; set; }
        public List<LsAgentGroupUrl> Urls { get; set; } = new List<LsAgentGroupUrl>();
    }
}
