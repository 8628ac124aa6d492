// What the navigation bar (MainMaster/NavBar.aspx) shows: the counts and lists behind its menus (WS.NavBar.Load).
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using LS.Models.Exchange;

namespace LS.Models.ViewModels
{
    public class NavBarViewModel
    {
        /// <summary>Dashboard tabs of the user and the global ones: tabid, tabname, GlobalTabs.</summary>
        public DataTable DsTabs { get; set; }
        /// <summary>domain, Total assets.</summary>
        public DataTable Dsdomains { get; set; }
        /// <summary>AssetType, AssetTypename, Assettypeicon16, Total.</summary>
        public DataTable Dsdevices { get; set; }
        /// <summary>assetgroupid, assetgroup, Total (static groups).</summary>
        public DataTable Dsassetgroups { get; set; }
        /// <summary>assetgroupid, assetgroup (dynamic groups).</summary>
        public DataTable DsassetgroupsDynamic { get; set; }
        /// <summary>iplocation, Total.</summary>
        public DataTable Dsiplocation { get; set; }
        /// <summary>State, Statename, Total.</summary>
        public DataTable DsStates { get; set; }
        /// <summary>display: the kinds of configuration change the history report shows.</summary>
        public DataTable Dschanges { get; set; }
        /// <summary>reporttitle, Reportquery, Total.</summary>
        public DataTable Dsreports { get; set; }
        /// <summary>Servername of each scanning server.</summary>
        public DataTable ScanServers { get; set; }
        /// <summary>Row counts of the fixed scanning/asset reports (WS.NavBar.ReportAmountQueries order).</summary>
        public int[] Reportamounts { get; set; }
        /// <summary>The tickets the user viewed last: ticket id → { type icon, subject }.</summary>
        public OrderedDictionary LastTickets { get; set; }
        public List<Office365Organization> Office365Organizations { get; set; }
        public List<ExchangeServer> ExchangeServers { get; set; }
        public string CloudSiteName { get; set; }
        public bool HasOtInstall { get; set; }
        public bool IsKbEnabled { get; set; }
        public bool ShowRiskInsightsPage { get; set; }
    }
}
