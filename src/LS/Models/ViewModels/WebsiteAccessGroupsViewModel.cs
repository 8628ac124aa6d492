using System.Collections.Generic;
using LS.Models.ActiveDirectory;

namespace LS.Models.ViewModels
{
    /// <summary>The website access groups list (configuration/WebsiteAccessGroups.aspx): one page of groups with the list's
    /// sort, order, filters and paging as the page's script sends them back.</summary>
    public class WebsiteAccessGroupsViewModel
    {
        public List<WebsiteAdGroup> Groups { get; set; } = new List<WebsiteAdGroup>();
        public int GroupsCount { get; set; }
        public int IncludeWebsiteAccess { get; set; }
        public int Sort { get; set; } = 1;
        public string Order { get; set; } = "asc";
        public string NameFilter { get; set; } = "";
        public int FoundFilter { get; set; } = -1;
        public int UacFilter { get; set; } = -1;
        public string FilterWrapper { get; set; } = "";
        public int Page { get; set; }
        public int Top { get; set; } = 25;
        public int? RoleId { get; set; }
        public bool BackgroundThreadBusy { get; set; }
        public string AdGroupsLookupIssue { get; set; }
    }
}
