using System.Collections.Generic;

namespace LS.Models.AutoUpdate
{
    /// <summary>A version in the auto-update history with its steps, newest first; GeneralStatus/Status: its newest step's status.</summary>
    public class AutoUpdateHistoryVersion
    {
        public string Version { get; set; }
        public string GeneralStatus { get; set; }
        public string Status => Enums.AutoUpdateStatusMethods.GetDescription(GeneralStatus);
        public List<AutoUpdateHistory> History { get; set; } = new List<AutoUpdateHistory>();
    }
}
