using System;

namespace LS.Models.HubLink
{
    /// <summary>A discovery hub's link request to a scanning server and its state (tsysHubLinks).</summary>
    public class HubLink
    {
        public int Id { get; set; }
        public Guid HubId { get; set; }
        public string HubName { get; set; }
        /// <summary>The scanning server the hub asked to link to.</summary>
        public string ServerName { get; set; }
        public HubLinkStatus ApprovalStatus { get; set; }
        public DateTime LinkRequestDate { get; set; }
        /// <summary>When the hub last sent data; DateTime.MinValue: never.</summary>
        public DateTime LastSynced { get; set; }
    }
}
