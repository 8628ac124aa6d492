using System.Collections.Generic;

namespace LS.Models.LsAgent
{
    /// <summary>A page of the agents list: the agents (one empty agent when none matches, which the list shows as "No LsAgent assets
    /// found"), the sort column and order, the page and the number the filter keeps.</summary>
    public class LsAgentAssetList
    {
        public List<LsAgentAsset> Assets { get; set; } = new List<LsAgentAsset>();
        public int Sort { get; set; } = 3;
        public string Order { get; set; } = "asc";
        public int Page { get; set; } = 1;
        public int Total { get; set; }
    }
}
