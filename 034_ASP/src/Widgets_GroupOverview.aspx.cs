/*
 * Answers one JSON request: when the Action value is getdynamicgroupcounts, it validates the CSRF
 * token, rejects an oversized ID batch with status 400, and returns a map from each group ID to
 * its count. Other Action values trigger nothing here beyond the access check.
 */
using LS;
using Enums = LS.Enums;
using System;
using System.Web;
using Newtonsoft.Json;
using System.Collections.Generic;

public partial class Widgets_GroupOverview : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.LSWebAccess);

        if (HttpContext.Current.Request["Action"] == "getdynamicgroupcounts")
        {
            GetDynamicGroupCounts();
        }
    }

    private static void GetDynamicGroupCounts()
    {
        General.ValidateCsrf();

        var context = HttpContext.Current;
        var dynamicGroupIds = context.Request["dynamicGroupIds"];

        // The limit is checked on the raw string before any ID is parsed.
        if (LS.Widgets.DynamicGroupCountHelper.ExceedsBatchLimit(dynamicGroupIds))
        {
            context.Response.StatusCode = 400;
            context.Response.ContentType = "application/json";
            context.Response.Write(JsonConvert.SerializeObject(new { error = "Batch limit exceeded. Maximum 250 group IDs per request." }));
            return;
        }

        var ids = LS.Widgets.DynamicGroupCountHelper.ParseAndValidateIds(dynamicGroupIds);
        var result = new Dictionary<string, int>();

        foreach (var id in ids)
        {
            try
            {
                using (var dt = DynamicGroup.Querybuilder(id, true))
                {
                    // Each count comes from the cnt column of the first row, and result[id]
                    // overwrites any earlier value, so a repeated ID does not throw.
                    result[id] = Convert.ToInt32(dt.Rows[0]["cnt"]);
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "GetDynamicGroupCounts failed for AssetGroupID=" + id);
                // A failing group is logged and reported as -1 without stopping the rest, giving
                // for example {"5":12,"7":-1} when only ID 7 fails.
                result[id] = -1;
            }
        }

        context.Response.ContentType = "application/json";
        context.Response.Write(JsonConvert.SerializeObject(result));
        context.Response.Flush();
        context.ApplicationInstance.CompleteRequest();
    }
}
