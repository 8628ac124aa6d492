namespace LS
{
    /// <summary>The VMware Tools states vCenter reports for a guest (guestToolsRunning, toolsOk, guestToolsCurrent, …) as the
    /// VMware guest page shows them.</summary>
    public static class VmwareTools
    {
        public static string ToolsRunningStatus(string status)
        {
            switch (status)
            {
                case "guestToolsRunning": return "Running";
                case "guestToolsNotRunning": return "Not running";
                case "guestToolsExecutingScripts": return "Executing scripts";
                default: return status;
            }
        }

        public static string ToolsStatus(string status)
        {
            switch (status)
            {
                case "toolsOk": return "OK";
                case "toolsOld": return "Old";
                case "toolsNotRunning": return "Not running";
                case "toolsNotInstalled": return "Not installed";
                default: return status;
            }
        }

        public static string ToolsVersionStatus(string status)
        {
            switch (status)
            {
                case "guestToolsCurrent": return "Current";
                case "guestToolsNeedUpgrade": return "Upgrade available";
                case "guestToolsNotInstalled": return "Not installed";
                case "guestToolsUnmanaged": return "Unmanaged";
                case "guestToolsTooOld": return "Too old";
                case "guestToolsSupportedOld": return "Supported, upgrade available";
                case "guestToolsSupportedNew": return "Supported, newer than the host's";
                case "guestToolsTooNew": return "Too new";
                case "guestToolsBlacklisted": return "Blocked";
                default: return status;
            }
        }
    }
}
