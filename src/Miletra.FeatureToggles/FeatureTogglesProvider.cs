using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;

namespace Miletra.FeatureToggles
{
    /// <summary>A feature toggle by its key (the name without "Is…Enabled").</summary>
    public class FeatureToggle
    {
        public string Key { get; set; }
        public bool Enabled { get; set; }
        /// <summary>True when the program's settings set the toggle; false when it has its default.</summary>
        public bool SetByUser { get; set; }
    }

    /// <summary>
    /// The product's feature toggles. Each is read from the program's appSettings key "FeatureToggle.&lt;Key&gt;"
    /// ("1"/"true" on, "0"/"false" off); a toggle that is not set is off.
    /// </summary>
    public static class FeatureTogglesProvider
    {
        public const string SettingPrefix = "FeatureToggle.";

        public static readonly string[] Keys =
        {
            "AutoUpdate",
            "BlockInOnPrem",
            "CatalogSoftware",
            "CloudAwareness",
            "CloudScanningCredentialEncryption",
            "ConnectedDeviceDiscovery",
            "CredentialfullFingerprinting",
            "DarkMode",
            "FingV3",
            "FirewallRulesMacScanning",
            "Laps",
            "LinkToCloudNoKey",
            "LsAgentGroupUpdate",
            "MedicalProtocols",
            "MigrateToCloud",
            "Monitoring",
            "MsGraphAzureAdScanning",
            "PacketForwarding",
            "ProductivityDisplays",
            "RiskInsightsDashboard",
            "ScanQueueStuckAbortThreads",
            "ScanQueueStuckLogThreads",
            "ScanQueueStuckRestart",
            "SyncOtDataToClassic",
            "ViewLaps",
            "AdGroupsCleanup",
        };

        public static bool IsAutoUpdateEnabled => IsEnabled("AutoUpdate");
        public static bool IsBlockInOnPremEnabled => IsEnabled("BlockInOnPrem");
        public static bool IsCatalogSoftwareEnabled => IsEnabled("CatalogSoftware");
        public static bool IsCloudAwarenessEnabled => IsEnabled("CloudAwareness");
        public static bool IsCloudScanningCredentialEncryptionEnabled => IsEnabled("CloudScanningCredentialEncryption");
        public static bool IsConnectedDeviceDiscoveryEnabled => IsEnabled("ConnectedDeviceDiscovery");
        public static bool IsCredentialfullFingerprintingEnabled => IsEnabled("CredentialfullFingerprinting");
        public static bool IsDarkModeEnabled => IsEnabled("DarkMode");
        public static bool IsFingV3Enabled => IsEnabled("FingV3");
        public static bool IsFirewallRulesMacScanningEnabled => IsEnabled("FirewallRulesMacScanning");
        public static bool IsLapsEnabled => IsEnabled("Laps");
        public static bool IsLinkToCloudNoKeyEnabled => IsEnabled("LinkToCloudNoKey");
        public static bool IsLsAgentGroupUpdateEnabled => IsEnabled("LsAgentGroupUpdate");
        public static bool IsMedicalProtocolsEnabled => IsEnabled("MedicalProtocols");
        public static bool IsMigrateToCloudEnabled => IsEnabled("MigrateToCloud");
        public static bool IsMonitoringEnabled => IsEnabled("Monitoring");
        public static bool IsMsGraphAzureAdScanningEnabled => IsEnabled("MsGraphAzureAdScanning");
        public static bool IsPacketForwardingEnabled => IsEnabled("PacketForwarding");
        public static bool IsProductivityDisplaysEnabled => IsEnabled("ProductivityDisplays");
        public static bool IsRiskInsightsDashboardEnabled => IsEnabled("RiskInsightsDashboard");
        public static bool IsScanQueueStuckAbortThreadsEnabled => IsEnabled("ScanQueueStuckAbortThreads");
        public static bool IsScanQueueStuckLogThreadsEnabled => IsEnabled("ScanQueueStuckLogThreads");
        public static bool IsScanQueueStuckRestartEnabled => IsEnabled("ScanQueueStuckRestart");
        public static bool IsSyncOtDataToClassicEnabled => IsEnabled("SyncOtDataToClassic");
        public static bool IsViewLapsEnabled => IsEnabled("ViewLaps");
        public static bool IsAdGroupsCleanupEnabled => IsEnabled("AdGroupsCleanup");

        public static bool IsEnabled(string key) => Read(key) ?? false;

        public static List<FeatureToggle> GetAllFeatureToggles() =>
            Keys.Select(k => new FeatureToggle { Key = k, Enabled = IsEnabled(k), SetByUser = Read(k).HasValue }).ToList();

        public static List<FeatureToggle> GetAllEnabledFeatureToggles() => GetAllFeatureToggles().Where(t => t.Enabled).ToList();

        /// <summary>All toggles and their state as a JSON array.</summary>
        public static string GetAsJson()
        {
            var sb = new StringBuilder("[");
            foreach (var t in GetAllFeatureToggles())
                sb.Append(sb.Length > 1 ? "," : "").Append("{\"Key\":\"").Append(t.Key).Append("\",\"Enabled\":").Append(t.Enabled ? "true" : "false")
                  .Append(",\"SetByUser\":").Append(t.SetByUser ? "true" : "false").Append('}');
            return sb.Append(']').ToString();
        }

        /// <summary>Writes one line for each toggle the settings turn on or off.</summary>
        public static void LogFeatureTogglesEnabledOrDisabledByUser(Action<string> log)
        {
            foreach (var t in GetAllFeatureToggles().Where(t => t.SetByUser))
                log("Feature toggle " + t.Key + " is " + (t.Enabled ? "enabled" : "disabled") + " by the settings");
        }

        private static bool? Read(string key)
        {
            var value = ConfigurationManager.AppSettings[SettingPrefix + key];
            if (string.IsNullOrWhiteSpace(value)) return null;
            value = value.Trim();
            if (value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase)) return true;
            if (value == "0" || value.Equals("false", StringComparison.OrdinalIgnoreCase)) return false;
            return null;
        }
    }

    /// <summary>
    /// Whether the installation's licence gives access to the licensed features. The program that holds the licence
    /// hands its check over (<see cref="AccessCheck"/>); with none handed over there is no access.
    /// </summary>
    public static class LsLicense
    {
        public static Func<bool> AccessCheck { get; set; }

        public static bool HasAccessToFeatures() => AccessCheck?.Invoke() ?? false;
    }
}
