/*
 * Names the items a log-gathering scan can cover, each a distinct bit so several can be combined
 * with bitwise OR.
 */
namespace Miletra.GatherLogs.Enums
{
    internal enum ScanItem
    {
        None = 0,
        /// <summary>
        /// Same value as None, so both compare equal.
        /// </summary>
        NotSet = None,
        ServiceErrorLog = 1 << 0,
        WebsiteErrorLog = 1 << 1,
        SyncErrorLog = 1 << 2,
        LicenseInformation = 1 << 3,
        LargestTables = 1 << 4,
        LocalDbLogs = 1 << 5,
        InstallLogs = 1 << 6,
        EventViewerLogs = 1 << 7,
        ConfigurationInformation = 1 << 8,
        LsAgentLogs = 1 << 9,
        TestToolsLog = 1 << 10,
        AutoUpdate = 1 << 11,
        /// <summary>
        /// (1 &lt;&lt; 12) - 1 is 4095, setting bits 0 through 11 and so including every item
        /// above.
        /// </summary>
        Everything = (1 << 12) - 1
    }
}
