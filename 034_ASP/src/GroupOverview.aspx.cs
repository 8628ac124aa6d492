/*
 * Renders the asset group dashboard widget. Static groups are listed with totals from a cached
 * query. Dynamic groups are listed with a loading image in place of their count. The inline script
 * collects the dynamic group ids and posts them in batches back to this page with an action field,
 * then writes the returned counts into each row. Markup is only produced when the request has no
 * Action value, and the config link is shown only to administrators.
 */
using LS;
using LS.Enums;
using System;
using System.Data;
using System.Web;
using System.Web.UI;

/// <summary>
/// Widget for assetgroup overview on dashboard
/// </summary>
public partial class Widgets_GroupOverview : System.Web.SessionState.IReadOnlySessionState // the generated page class carried the session marker
{
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();
        Request.ValidateInput();
    }

    protected override void Render(HtmlTextWriter writer) {
        // The batched count POST sent by the script carries an action field, so those requests
        // skip this markup.
        if (Request["Action"] == null) {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;

            // Rows must supply AssetGroupid, AssetGroup and Total, which the static loop reads.
            var assetGroups = DB.GetDataFromCache(true, 30, "web50assetgroupoverview", "web50assetgroupoverview");
            // This query returns only names and ids. Counts for dynamic groups are fetched
            // afterwards by the browser, so this response does not wait on them.
            var dynGroups = DB.ExecuteDataset("SELECT AssetGroup, AssetGroupID FROM tblAssetGroups WHERE Dynamic = 1 ORDER BY AssetGroup");

            writer.Write(@"
<div class=""dragbox-content"">
    <span class=""grr"">Static</span>
    <div class=""lijntje""></div>
  <table  class=""widget2table""  width=""100%"" border=""0"" cellpadding=""0"" cellspacing=""0"">");

            // Each static group links to its report by id. The title is URL-encoded, so "Servers
            // EU" becomes Servers+EU.
            foreach (DataRow row in assetGroups.Rows) {
                writer.Write(@"
    <tr>
      <td width=""15"" align=""left"" ><img src=""" + General.PathPrefix() + @"images/assetgroup.png"" width=""10"" height=""10"" hspace=""2"" /></td>
      <td align=""left"" ><a href=""" + General.PathPrefix() + "Report/report.aspx?det=web50getassetgroups&amp;@assetgroupid=" + HttpUtility.HtmlEncode(row["AssetGroupid"]) + "&amp;title=Assets+in+group+" + HttpUtility.UrlEncode(row["AssetGroup"].ToString()) + @""">" + HttpUtility.HtmlEncode(row["AssetGroup"]) + @"</a></td>
      <td align=""right"" width=""50"" >" + HttpUtility.HtmlEncode(row["Total"]) + @"</td>
    </tr>");
            }

            writer.Write(@"
  </table>
  <span class=""grr"">Dynamic</span>
  <div class=""lijntje""></div>
  <table  class=""widget2table""  width=""100%"" border=""0"" cellpadding=""0"" cellspacing=""0"">");

            // The row id carries the group id, which the script recovers by splitting on the
            // underscore (dynGroup_42 gives 42). The script uses the same id to find the row's
            // assetCount cell when results arrive.
            foreach (DataRow row in dynGroups.Rows) {
                writer.Write(@"
    <tr class=""dynGroup"" id=""dynGroup_" + row["AssetGroupid"].ToString() + @""">
      <td width=""15"" align=""left"" ><img src=""" + General.PathPrefix() + @"images/assetgroup.png"" width=""10"" height=""10"" hspace=""2"" /></td>
      <td align=""left"" ><a href=""" + General.PathPrefix() + "Report/report.aspx?&det=dynamicGroup&@assetgroupid=" + row["AssetGroupid"].ToString() + "&title=" + HttpUtility.UrlEncode(row["AssetGroup"].ToString()) + @""">" + HttpUtility.HtmlEncode(row["AssetGroup"]) + @"</a></td>
      <td class=""assetCount"" align=""right"" width=""50""><img class=""loadingGif"" height=""10px"" src=""" + General.PathPrefix() + @"images/loading.gif""/></td>
    </tr>");
            }

            writer.Write(@"
  </table>
  ");
            if (LS.User.Current().IsInRole(Permission.Administrator)) {
                writer.Write(@"<div style=""float:right""><a href=""" + General.PathPrefix() + @"configuration/AssetGroups/"" class=""sml"">config</a></div>");
            }

            // The script returns early when there are no dynamic groups. When the dashboard
            // counters exist, it polls every 500 ms until all widgets have loaded, with a 10 s
            // fallback. The loaded flag makes whichever trigger fires second a no-op. Ids are sent
            // 250 per POST, so 600 groups produce posts of 250, 250 and 100. A negative count, or
            // a failed batch, shows "?".
            writer.Write(@"
</div>

<script>
    (function() {
        var groupIds = [];
        $("".dynGroup"").each(function() {
            groupIds.push($(this).attr(""id"").split('_')[1]);
        });

        if (groupIds.length === 0) return;

        // Defer batch call until after all dashboard widgets have loaded,
        // so it doesn't occupy a browser connection slot during widget loading
        var hasDashboardCounters = typeof widgetLoadedCount !== 'undefined' && typeof widCount !== 'undefined';
        if (!hasDashboardCounters) {
            loadDynamicGroupCounts();
        } else {
            var fallbackTimeout;
            var checkInterval = setInterval(function() {
                if (widgetLoadedCount >= widCount) {
                    clearInterval(checkInterval);
                    clearTimeout(fallbackTimeout);
                    loadDynamicGroupCounts();
                }
            }, 500);

            // Fallback: start after 10s even if not all widgets loaded
            fallbackTimeout = setTimeout(function() {
                clearInterval(checkInterval);
                loadDynamicGroupCounts();
            }, 10000);
        }

        var loaded = false;
        function loadDynamicGroupCounts() {
            if (loaded) return;
            loaded = true;

            var batchSize = 250;
            for (var i = 0; i < groupIds.length; i += batchSize) {
                (function(batch) {
                    $.post(""" + General.PathPrefix() + @"Widgets/GroupOverview.aspx"", {
                        action: ""getdynamicgroupcounts"",
                        dynamicGroupIds: batch.join("","")
                    }, function(data) {
                        var counts = typeof data === ""string"" ? JSON.parse(data) : data;
                        for (var id in counts) {
                            if (counts.hasOwnProperty(id)) {
                                var val = counts[id] >= 0 ? counts[id] : ""?"";
                                $(""#dynGroup_"" + id).find("".assetCount"").text(val);
                            }
                        }
                    }).fail(function() {
                        batch.forEach(function(id) {
                            $(""#dynGroup_"" + id).find("".assetCount"").text(""?"");
                        });
                    });
                })(groupIds.slice(i, i + batchSize));
            }
        }
    })();
</script>

");
        }
    }
}
