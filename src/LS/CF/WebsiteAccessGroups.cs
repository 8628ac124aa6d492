using System;
using System.Data;
using System.Linq;
using System.Web;
using LS.Models.ActiveDirectory;
using LS.Models.ViewModels;

namespace LS.CF
{
    /// <summary>The website access groups list (configuration/WebsiteAccessGroups.aspx), drawn into the web users page
    /// (includewebsiteaccess=1: the groups that have website access) and its "change website access" dialog (0: the other groups
    /// the website knows, to pick from). Groups are tsysWebsiteAdGroups rows; the list is filtered by name (namefilter),
    /// found during the last lookup and UAC issues (foundfilter/uacfilter: -1 all, 1 yes, 0 no), sorted by column
    /// (sort 1 name, 2 found, 3 UAC; order asc/desc) and shown a page (page, from 0) of Top groups at a time.</summary>
    public static class WebsiteAccessGroups
    {
        private static readonly string[] SortColumns = { "GroupName", "GroupName", "FoundDuringLastScan", "UacIssues" };

        public static WebsiteAccessGroupsViewModel Load()
        {
            var context = HttpContext.Current;
            var request = context.Request;
            var model = new WebsiteAccessGroupsViewModel
            {
                IncludeWebsiteAccess = request["includewebsiteaccess"] == "1" ? 1 : 0,
                Sort = int.TryParse(request["sort"], out var sort) && sort >= 1 && sort <= 3 ? sort : 1,
                Order = request["order"] == "desc" ? "desc" : "asc",
                NameFilter = request["namefilter"] ?? "",
                FoundFilter = int.TryParse(request["foundfilter"], out var found) && found >= 0 && found <= 1 ? found : -1,
                UacFilter = int.TryParse(request["uacfilter"], out var uac) && uac >= 0 && uac <= 1 ? uac : -1,
                FilterWrapper = request["filterwrapper"] ?? "",
                Page = int.TryParse(request["page"], out var page) && page > 0 ? page : 0,
                RoleId = int.TryParse(request["roleid"], out var roleId) ? roleId : (int?)null,
                BackgroundThreadBusy = Utility.ApplicationProperties.IsApplicationPropertyEnabled("AdGroupsBeingSet"),
                AdGroupsLookupIssue = context.Application["AdGroupsLookupIssue"] as string,
            };
            var where = "WebsiteAccess = @access AND GroupName LIKE @name" +
                        (model.FoundFilter == -1 ? "" : " AND FoundDuringLastScan = @found") + (model.UacFilter == -1 ? "" : " AND UacIssues = @uac");
            IDbDataParameter[] Parameters() => new[]
            {
                DB.NewDBParameter("@access", model.IncludeWebsiteAccess == 1), DB.NewDBParameter("@name", "%" + model.NameFilter + "%"),
                DB.NewDBParameter("@found", model.FoundFilter == 1), DB.NewDBParameter("@uac", model.UacFilter == 1),
                DB.NewDBParameter("@skip", model.Page * model.Top), DB.NewDBParameter("@top", model.Top),
            };
            model.GroupsCount = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysWebsiteAdGroups WHERE " + where, Parameters()));
            model.Groups = DB.ExecuteDataset("SELECT GroupId, GroupName, FoundDuringLastScan, UacIssues FROM tsysWebsiteAdGroups WHERE " + where +
                                             " ORDER BY " + SortColumns[model.Sort] + " " + model.Order + ", GroupName LIMIT @skip, @top", Parameters())
                .Rows.Cast<DataRow>().Select(r => new WebsiteAdGroup
                {
                    GroupId = Convert.ToInt32(r["GroupId"]), GroupName = r["GroupName"].ToString(),
                    FoundDuringLastScan = Convert.ToBoolean(r["FoundDuringLastScan"]), UacIssues = Convert.ToBoolean(r["UacIssues"]),
                }).ToList();
            return model;
        }
    }
}
