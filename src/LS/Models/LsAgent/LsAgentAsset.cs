using System;
using LS.Enums;

namespace LS.Models.LsAgent
{
    /// <summary>An agent in the agents list (Assets/Echo/Assets.aspx): its key, state and group, and the asset its scans were saved to.</summary>
    public class LsAgentAsset
    {
        public Guid LsAgentAssetID { get; set; }
        public LsAgentAssetState Status { get; set; }
        public int AssetID { get; set; }
        public string Computer { get; set; }
        public string LsAgentGroupName { get; set; }
        public DateTime? LastLsAgent { get; set; }
        public string Version { get; set; }
        public string Domain { get; set; }
        public string Username { get; set; }
        public string LastknownIP { get; set; }
        public string OScode { get; set; }
        public string SP { get; set; }
        public string Description { get; set; }
    }
}
