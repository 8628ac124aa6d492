// What the top bar's notification menus (MainMaster/MenuNotifications.aspx) show (WS.MenuNotifications.Load).
using System.Collections.Generic;
using LS.Models.Cloud;
using LS.Models.Helpdesk;

namespace LS.Models.ViewModels
{
    public class MenuNotificationsViewModel
    {
        public HelpdeskCache HdCache { get; set; }
        public License License { get; set; }
        /// <summary>Assets that count against the licence.</summary>
        public int AssetCount { get; set; }
        /// <summary>The installation's cloud links; the first is the one in use.</summary>
        public List<CloudConfiguration> DsCloudConfig { get; set; }
        /// <summary>Link states that are shown as a configuration error.</summary>
        public HashSet<CloudConfigurationStatus> CloudConfigurationErrorStatuses { get; set; }
        /// <summary>Query string value the licence upgrade link carries: the licence's reference and the asset count.</summary>
        public string FeatureWarningQuerystring { get; set; }
    }
}
