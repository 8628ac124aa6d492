using System;

namespace LS.Models.AutoUpdate
{
    /// <summary>The auto-update settings (the first tsysAutoUpdateConfig row, which the AutoUpdate program reads) and the state it reports.</summary>
    public class AutoUpdateConfig
    {
        public Enums.AutoUpdateType AutoUpdateType { get; set; }
        /// <summary>Start of the daily maintenance hour (its time of day counts).</summary>
        public DateTime AvailableUpdateInstallationTimeFrameStart { get; set; }
        /// <summary>Seven '0'/'1' characters, index = (int)DayOfWeek (Sunday first): the days updates may be installed.</summary>
        public string Days { get; set; } = "0000000";
        public string PrimaryServer { get; set; }
        public bool IsFetcherCheckingForUpdates { get; set; }
        public bool IsAutoUpdateTriggeredByUser { get; set; }
        public bool IsAutoUpdateInstalling { get; set; }
        public DateTime? LastTimeCheckedForUpdates { get; set; }
        /// <summary>A check or an installation is under way.</summary>
        public bool DisableTriggerCheckUpdatesButton => IsFetcherCheckingForUpdates || IsAutoUpdateTriggeredByUser || IsAutoUpdateInstalling;
        /// <summary>The maintenance days and hour as text, e.g. "Mon, Fri at 03:00".</summary>
        public string AutoUpdateMaintenancePeriod => Controllers.AutoUpdate.AutoUpdateConfigController.Describe(Days, AvailableUpdateInstallationTimeFrameStart);
    }
}
