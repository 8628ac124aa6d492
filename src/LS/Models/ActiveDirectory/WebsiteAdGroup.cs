namespace LS.Models.ActiveDirectory
{
    /// <summary>A Windows/AD group the website knows (tsysWebsiteAdGroups): whether it has website access, whether the
    /// website's last group lookup found it and whether UAC may keep its members out.</summary>
    public class WebsiteAdGroup
    {
        public int GroupId { get; set; }
        public string GroupName { get; set; }
        public bool FoundDuringLastScan { get; set; }
        public bool UacIssues { get; set; }
    }
}
