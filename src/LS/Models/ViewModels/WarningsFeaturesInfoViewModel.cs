// What the warnings menu of the top bar (MainMaster/WarningsFeaturesInfo.aspx) shows (WS.WarningsFeaturesInfo.Load).
using System.Collections.Generic;

namespace LS.Models.ViewModels
{
    public class WarningsFeaturesInfoViewModel
    {
        public License License { get; set; }
        public List<NewFeature> NewFeatures { get; set; } = new List<NewFeature>();
        public bool ShowNewFeatures { get; set; }
        /// <summary>Features the licence keeps switched off: { icon, name, path of the page that enables it }.</summary>
        public List<string[]> GatedFeatures { get; set; } = new List<string[]>();
        /// <summary>Conditions of this installation the console itself found.</summary>
        public List<LocalInstallationNotification> LocalInstallationNotifications { get; set; } = new List<LocalInstallationNotification>();
        public string FeatureWarningQuerystring { get; set; } = "";
        public int TotalCount { get; set; }
    }
}
