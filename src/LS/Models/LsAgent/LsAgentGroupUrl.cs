namespace LS.Models.LsAgent
{
    /// <summary>A scanning server an agent group's agents send their scans to (the group's own server, then tblEchoGroupUrls by SortOrder).</summary>
    public class LsAgentGroupUrl
    {
        public string ServerName { get; set; }
        public int SortOrder { get; set; }
    }
}
