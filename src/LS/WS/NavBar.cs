// Data of the navigation bar (MainMaster/NavBar.aspx) for the current user.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Net;
using System.Web;
using LS.Controllers;
using LS.DAL;
using LS.Models.Exchange;
using LS.Models.ViewModels;

namespace LS.WS
{
    public static class NavBar
    {
        /// <summary>The reports whose row counts the menus show, in the order of NavBarViewModel.Reportamounts.</summary>
        public static readonly string[] ReportAmountQueries =
        {
            "web50scannedinlast7days", "web50scannedinlast24hours", "web50neverscannedOS", "web50dnserrors",
            "web50accessdeniederrors", "web50offlineorfirewalled", "web50otherscanningerrors", "web50nolocation",
        };

        /// <summary>Session key of the tickets the user viewed last (an OrderedDictionary: ticket id → { icon, subject }), as the helpdesk master keeps it.</summary>
        public const string LastTicketsSessionKey = "hdlasttickets";

        public static NavBarViewModel Load()
        {
            var user = User.Current();
            // the knowledge base menu (Knowledgebase/KnowledgebasePageActions.aspx?action=kbmenuli) reads the user's categories from the session
            var session = HttpContext.Current.Session;
            if (session != null && session[Controllers.Helpdesk.KBCategoryController.SessionKey] == null)
                session[Controllers.Helpdesk.KBCategoryController.SessionKey] = Controllers.Helpdesk.KBCategoryController.GetUserKbCategories(user);
            var model = new NavBarViewModel
            {
                DsTabs = DB.ExecuteDataset("SELECT tabid, TabName AS tabname, GlobalTabs FROM tsysTabs WHERE GlobalTabs = 1 OR userid = @userId ORDER BY GlobalTabs DESC, TabOrder, tabid",
                    DB.NewDBParameter("@userId", user.UserId)),
                Dsdomains = DB.ExecuteDataset("SELECT Domain AS domain, COUNT(*) AS Total FROM tblAssets WHERE Domain IS NOT NULL AND Domain <> '' GROUP BY Domain ORDER BY Domain"),
                Dsdevices = DB.ExecuteDataset("SELECT tsysAssetTypes.AssetType, tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon16 AS Assettypeicon16, COUNT(*) AS Total " +
                                              "FROM tblAssets JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype " +
                                              "GROUP BY tsysAssetTypes.AssetType, tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon16 ORDER BY tsysAssetTypes.AssetTypename"),
                Dsassetgroups = DB.ExecuteDataset("SELECT tblAssetGroups.AssetGroupID AS assetgroupid, tblAssetGroups.AssetGroup AS assetgroup, COUNT(tblAssetGroupLink.AssetID) AS Total " +
                                                  "FROM tblAssetGroups LEFT JOIN tblAssetGroupLink ON tblAssetGroupLink.AssetGroupID = tblAssetGroups.AssetGroupID " +
                                                  "WHERE tblAssetGroups.Dynamic = 0 OR tblAssetGroups.Dynamic IS NULL GROUP BY tblAssetGroups.AssetGroupID, tblAssetGroups.AssetGroup ORDER BY tblAssetGroups.AssetGroup"),
                DsassetgroupsDynamic = DB.ExecuteDataset("SELECT AssetGroupID AS assetgroupid, AssetGroup AS assetgroup FROM tblAssetGroups WHERE Dynamic = 1 ORDER BY AssetGroup"),
                Dsiplocation = IpLocations(),
                DsStates = DB.ExecuteDataset("SELECT tblState.State, tblState.Statename, COUNT(*) AS Total FROM tblAssetCustom JOIN tblState ON tblState.State = tblAssetCustom.State " +
                                             "GROUP BY tblState.State, tblState.Statename ORDER BY tblState.Statename"),
                Dschanges = DB.ExecuteDataset("SELECT display FROM tsysChangeTypes ORDER BY display"),
                Dsreports = DB.ExecuteDataset("SELECT Reporttitle AS reporttitle, Reportquery, Total FROM tsysreports ORDER BY Reporttitle"),
                ScanServers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername"),
                LastTickets = HttpContext.Current.Session?[LastTicketsSessionKey] as OrderedDictionary ?? new OrderedDictionary(),
                Office365Organizations = DB.ExecuteDataset("SELECT TenantId, DisplayName FROM tblO365Organization ORDER BY DisplayName").Rows.Cast<DataRow>()
                    .Select(r => new Office365Organization { TenantId = Guid.Parse(Convert.ToString(r["TenantId"])), Displayname = r["DisplayName"] as string }).ToList(),
                ExchangeServers = DB.ExecuteDataset("SELECT tblExchangeServer.AssetID, tblAssets.AssetName FROM tblExchangeServer JOIN tblAssets ON tblAssets.AssetID = tblExchangeServer.AssetID ORDER BY tblAssets.AssetName").Rows.Cast<DataRow>()
                    .Select(r => new ExchangeServer { AssetId = Convert.ToInt32(r["AssetID"]), Name = r["AssetName"] as string }).ToList(),
                IsKbEnabled = Convert.ToBoolean(DB.ExecuteScalar("SELECT kbenabled FROM htblsettings")),
            };

            var totals = DB.ExecuteDataset("SELECT Reportquery, Total FROM tsysreports").Rows.Cast<DataRow>()
                .Where(r => r["Total"] != DBNull.Value)
                .GroupBy(r => ((string)r["Reportquery"]).ToLowerInvariant())
                .ToDictionary(g => g.Key, g => Convert.ToInt32(g.First()["Total"]));
            model.Reportamounts = ReportAmountQueries.Select(q => totals.TryGetValue(q.ToLowerInvariant(), out var n) ? n : 0).ToArray();

            var cloud = new CloudConfigurationController(new CloudConfigurationRepository()).GetConfigurations().FirstOrDefault();
            model.CloudSiteName = cloud?.SiteName ?? "";
            // an OT (discovery) hub linked to this installation, as the scanning service's GetHasOtInstall reads it
            model.HasOtInstall = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysHubLinks WHERE ApprovalStatus = 0")) > 0;
            // the risk insights dashboard is the global tab -10
            model.ShowRiskInsightsPage = model.DsTabs.Rows.Cast<DataRow>().Any(r => Convert.ToInt32(r["tabid"]) == -10);
            return model;
        }

        // Each IP location with the number of assets whose IP address lies in its range (StartIP..EndIP).
        private static DataTable IpLocations()
        {
            var locations = DB.ExecuteDataset("SELECT IPLocation, StartIP, EndIP FROM tsysIPLocations ORDER BY IPLocation");
            var addresses = DB.ExecuteDataset("SELECT IPAddress FROM tblAssets WHERE IPAddress IS NOT NULL").Rows.Cast<DataRow>()
                .Select(r => IpNumber(r["IPAddress"] as string)).Where(n => n != null).Select(n => n.Value).ToList();
            var table = new DataTable();
            table.Columns.Add("iplocation", typeof(string));
            table.Columns.Add("Total", typeof(int));
            foreach (DataRow l in locations.Rows)
            {
                var start = IpNumber(l["StartIP"] as string);
                var end = IpNumber(l["EndIP"] as string);
                table.Rows.Add(l["IPLocation"] as string, start == null || end == null ? 0 : addresses.Count(a => a >= start && a <= end));
            }
            return table;
        }

        private static long? IpNumber(string ip)
        {
            if (!IPAddress.TryParse(ip ?? "", out var address) || address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork) return null;
            var b = address.GetAddressBytes();
            return ((long)b[0] << 24) | ((long)b[1] << 16) | ((long)b[2] << 8) | b[3];
        }
    }
}
