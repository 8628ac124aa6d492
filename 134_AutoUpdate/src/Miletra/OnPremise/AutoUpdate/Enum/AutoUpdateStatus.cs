using System.Collections.Generic;

namespace Miletra.OnPremise.AutoUpdate.Enum
{
    /// <summary>
    /// The possible values for the autoupdate status of a device
    /// </summary>
    public static class AutoUpdateStatus
    {
        public const string None = "None";
        public const string Downloading = "Downloading";
        public const string Downloaded = "Downloaded";
        public const string Installed = "Installed";
        public const string Reverted = "Reverted";
        public const string PendingRestart = "PendingRestart";
        public const string Restarting = "Restarting";
        public const string ManualUpdateRequired = "ManualUpdateRequired";
        public const string Aborted = "Aborted";
        public const string Updating = "Updating";
        public const string InstalledManually = "InstalledManually";

        private static readonly Dictionary<string, string> Descriptions = new()
        {
            { None, "None" },
            { Downloading, "Downloading" },
            { Downloaded, "Downloaded" },
            { Installed, "Installed" },
            { InstalledManually, "Installed manually" },
            { Reverted, "Reverted" },
            { PendingRestart, "Pending Restart" },
            { Restarting, "Restarting" },
            { ManualUpdateRequired, "Manual Update Required" },
            { Aborted, "Aborted" },
            { Updating, "Updating" },
        };

        public static string GetDescription(string status)
        {
            return Descriptions.TryGetValue(status, out string value) ? value : status;
        }
    }
}
