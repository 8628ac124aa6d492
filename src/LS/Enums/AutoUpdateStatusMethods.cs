using System.Collections.Generic;
using System.Linq;

namespace LS.Enums
{
    /// <summary>The statuses the AutoUpdate program writes to tsysAutoUpdateHistory.Status (134 Enum/AutoUpdateStatus), with the text,
    /// colour and icon the auto-update history shows for each.</summary>
    public static class AutoUpdateStatusMethods
    {
        private static readonly Dictionary<string, (string Description, string Color, string Icon)> Statuses = new Dictionary<string, (string, string, string)>
        {
            ["None"] = ("None", "#888888", "clock.png"),
            ["Downloading"] = ("Downloading", "#2f80ed", "Download-icon.png"),
            ["Downloaded"] = ("Downloaded", "#2f80ed", "Download-icon.png"),
            ["Installed"] = ("Installed", "#27ae60", "tick.png"),
            ["InstalledManually"] = ("Installed manually", "#27ae60", "tick.png"),
            ["Reverted"] = ("Reverted", "#eb5757", "Error.png"),
            ["PendingRestart"] = ("Pending Restart", "#f2994a", "clock_yellow.png"),
            ["Restarting"] = ("Restarting", "#f2994a", "refresh.png"),
            ["ManualUpdateRequired"] = ("Manual Update Required", "#f2994a", "Warning.png"),
            ["Aborted"] = ("Aborted", "#eb5757", "cross-circle.png"),
            ["Updating"] = ("Updating", "#2f80ed", "update.png"),
        };

        public static List<string> GetAllStatuses() => Statuses.Keys.ToList();
        public static string GetDescription(string status) => status != null && Statuses.TryGetValue(status, out var s) ? s.Description : status ?? "";
        public static string GetColor(string status) => status != null && Statuses.TryGetValue(status, out var s) ? s.Color : "#888888";
        public static string GetIcon(string status) => status != null && Statuses.TryGetValue(status, out var s) ? s.Icon : "clock.png";
    }
}
