using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>The cleanup the start runs (CleanUpJob), on this server's retention settings in tsysASServers.</summary>
public class CleanupTests
{
    private const string Db = "miletra_test_cleanup";

    [Fact]
    public Task Asset_radar_cleanup_deletes_this_servers_radar_assets_not_seen_for_its_days() => RunService(Db, 9592,
        $"INSERT INTO tsysASServers (ServerName, Version, DelAssetRadarComp, DelAssetRadarDays) VALUES ('{ThisServer}', '1.0.0.0', 1, 30);" +
        "INSERT INTO tblAssets (AssetName, Scanserver, Lastseen, LastAssetRadarScan) VALUES " +
        $"('radar-old', '{ThisServer}', NOW() - INTERVAL 60 DAY, NOW() - INTERVAL 60 DAY), ('radar-only-old', '{ThisServer}', NULL, NOW() - INTERVAL 45 DAY), " +
        $"('radar-seen-lately', '{ThisServer}', NOW() - INTERVAL 1 DAY, NOW() - INTERVAL 60 DAY), ('radar-other-server', 'other', NOW() - INTERVAL 60 DAY, NOW() - INTERVAL 60 DAY), " +
        $"('scanned-old', '{ThisServer}', NOW() - INTERVAL 60 DAY, NULL)", async (_, _) =>
        {
            // only radar assets of this server last seen (by any scan, else by the radar) before the 30 days go
            Assert.Equal("Success", await ServiceJobsTests.Eventually(() => Sql(Db, "SELECT AssetRadar FROM tsysCleanupConfiguration"), "Success"));
            Assert.Equal("radar-other-server\nradar-seen-lately\nscanned-old", Sql(Db, "SELECT AssetName FROM tblAssets ORDER BY AssetName"));
        });

    // the cleanup deletes the performance scans past their days; their values stayed behind (the schema lacked the scan's cascade)
    [Fact]
    public Task Performance_counter_cleanup_removes_old_scans_with_their_values() => RunService("miletra_test_sj_perfclean", 23411,
        $"INSERT INTO tsysASServers (ServerName, Version, DelPerformanceCounterDays) VALUES ('{ThisServer}', '1.0.0.0', 5);" +
        $"INSERT INTO tblAssets (AssetID, AssetName, Scanserver) VALUES (1, 'a', '{ThisServer}');" +
        "INSERT INTO tblPerformanceCountersScan (Id, AssetId, ScanDateTime) VALUES (1, 1, NOW() - INTERVAL 10 DAY), (2, 1, NOW() - INTERVAL 1 DAY);" +
        "INSERT INTO tblPerformanceCounters (ScanId, MetricType, Value) VALUES (1, 1, 10), (2, 1, 20)", async (_, _) =>
        {
            Assert.Equal("Success", await ServiceJobsTests.Eventually(() => Sql("miletra_test_sj_perfclean", "SELECT RemovePerformanceCounters FROM tsysCleanupConfiguration"), "Success"));
            Assert.Equal("2\t20", Sql("miletra_test_sj_perfclean", "SELECT ScanId, Value FROM tblPerformanceCounters"));
        });

    [Fact]
    public Task Asset_radar_cleanup_sets_this_servers_radar_assets_not_seen_for_its_days_non_active() => RunService(Db + "_inactive", 9644,
        $"INSERT INTO tsysASServers (ServerName, Version, NonActiveAssetRadarComp, NonActiveAssetRadarCompDays) VALUES ('{ThisServer}', '1.0.0.0', 1, 10);" +
        "INSERT INTO tblAssets (AssetID, AssetName, Scanserver, Lastseen, LastAssetRadarScan) VALUES " +
        $"(1, 'radar-old', '{ThisServer}', NOW() - INTERVAL 30 DAY, NOW() - INTERVAL 30 DAY), (2, 'radar-recent', '{ThisServer}', NOW() - INTERVAL 2 DAY, NOW() - INTERVAL 2 DAY), " +
        "(3, 'radar-other-server', 'other', NOW() - INTERVAL 30 DAY, NOW() - INTERVAL 30 DAY);" +
        "INSERT INTO tblAssetCustom (AssetID, State) VALUES (1, 1), (2, 1), (3, 1)", async (_, _) =>
        {
            // tblState: 1 active, 2 non-active
            Assert.Equal("Success", await ServiceJobsTests.Eventually(() => Sql(Db + "_inactive", "SELECT AssetRadar FROM tsysCleanupConfiguration"), "Success"));
            Assert.Equal("1\t2\n2\t1\n3\t1", Sql(Db + "_inactive", "SELECT AssetID, State FROM tblAssetCustom ORDER BY AssetID"));
        });

    [Fact]
    public Task Cleanup_removes_this_servers_hyperv_and_cluster_logs_radar_devices_and_long_unseen_guests_past_their_days() => RunService(Db + "_logs", 19711,
        $"INSERT INTO tsysASServers (ServerName, Version, DELCOMP, DELCOMPDAYS, DelHyperVLogsDays, DelWindowsClusterLogsDays, DelAssetRadarLogDays) VALUES ('{ThisServer}', '1.0.0.0', 1, 30, 10, 10, 10);" +
        "INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Scanserver, Lastseen) VALUES " +
        $"(1, 'host', 'host', '{ThisServer}', NOW()), (2, 'guest-old', 'guest-old', '{ThisServer}', NOW() - INTERVAL 60 DAY), (3, 'guest-recent', 'guest-recent', '{ThisServer}', NOW() - INTERVAL 1 DAY), (4, 'other-host', 'other-host', 'other', NOW());" +
        "INSERT INTO tblAssetCustom (AssetID) VALUES (1), (2), (3), (4);" +
        "INSERT INTO tblHyperVGuest (HyperVGuestID, AssetID, GuestAssetId) VALUES (1, 1, 2), (2, 1, 3);" +
        "INSERT INTO tblHyperVLog (Id, HyperVHostScannedId, TimeGenerated) VALUES (1, 1, NOW() - INTERVAL 20 DAY), (2, 1, NOW() - INTERVAL 2 DAY), (3, 4, NOW() - INTERVAL 20 DAY), (4, 2, NOW());" +
        "INSERT INTO tblWindowsCluster (Id, Name) VALUES (1, 'c1'), (2, 'c2');" +
        "INSERT INTO tblWindowsClusterNode (WindowsClusterId, AssetId, WindowsClusterNodeId) VALUES (1, 1, 1), (2, 2, 2);" +
        "INSERT INTO tblWindowsClusterLog (Id, WindowsClusterNodeScannedId, TimeGenerated) VALUES (1, 1, NOW() - INTERVAL 20 DAY), (2, 1, NOW() - INTERVAL 2 DAY), (3, 2, NOW());" +
        $"INSERT INTO tblAssetRadarDevice (Id, Scanserver, LastSeen) VALUES (1, '{ThisServer}', NOW() - INTERVAL 20 DAY), (2, '{ThisServer}', NOW()), (3, 'other', NOW() - INTERVAL 20 DAY)", async (_, _) =>
        {
            var db = Db + "_logs";
            Assert.Equal("Success\tSuccess\tSuccess\tSuccess", await ServiceJobsTests.Eventually(() => Sql(db,
                "SELECT RemoveHyperVLogs, RemoveWindowsClusterLogs, DeleteAssetRadarLogs, RemoveMachinesNotSeenForLong FROM tsysCleanupConfiguration"), "Success\tSuccess\tSuccess\tSuccess"));
            // the guest asset not seen for 30 days goes with its guest row, cluster node, logs and its then unused cluster
            Assert.Equal("1\n3\n4", Sql(db, "SELECT AssetID FROM tblAssets ORDER BY AssetID"));
            Assert.Equal("2", Sql(db, "SELECT HyperVGuestID FROM tblHyperVGuest"));
            Assert.Equal("1\t1", Sql(db, "SELECT c.Id, n.AssetId FROM tblWindowsCluster c JOIN tblWindowsClusterNode n ON n.WindowsClusterId = c.Id"));
            Assert.Equal("1", Sql(db, "SELECT COUNT(*) FROM tblWindowsCluster"));
            // logs older than 10 days of this server's hosts and nodes go, other servers' stay
            Assert.Equal("2\n3", Sql(db, "SELECT Id FROM tblHyperVLog ORDER BY Id"));
            Assert.Equal("2", Sql(db, "SELECT Id FROM tblWindowsClusterLog ORDER BY Id"));
            Assert.Equal("2\n3", Sql(db, "SELECT Id FROM tblAssetRadarDevice ORDER BY Id"));
        });

    [Fact]
    public Task Removing_an_asset_not_seen_for_its_days_removes_its_rows_with_it() => RunService(Sql("mysql", "DROP DATABASE IF EXISTS miletra_cas_cleanup") + "miletra_cas_cleanup", 22102,
        $"INSERT INTO tsysASServers (ServerName, Version, DELCOMP, DELCOMPDAYS) VALUES ('{ThisServer}', '1.0.0.0', 1, 30);" +
        $"INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Scanserver, Lastseen) VALUES (1, 'old', 'old', '{ThisServer}', NOW() - INTERVAL 60 DAY), (2, 'new', 'new', '{ThisServer}', NOW());" +
        "INSERT INTO tblAssetCustom (AssetID) VALUES (1), (2); INSERT INTO tblSoftware (AssetID, softID) VALUES (1, 1), (2, 1);" +
        "INSERT INTO tblAssetMacAddress (AssetID, Mac) VALUES (1, 'AA'), (2, 'BB'); INSERT INTO tblVmwareGuest (AssetID) VALUES (1), (2);" +
        "INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID) VALUES (2, 1)", async (_, _) =>
        {
            const string db = "miletra_cas_cleanup";
            Assert.Equal("Success", await ServiceJobsTests.Eventually(() => Sql(db, "SELECT RemoveMachinesNotSeenForLong FROM tsysCleanupConfiguration"), "Success"));
            // the database's cascades: the removed asset's custom fields, software, MACs, VMware guests and relations go with it
            Assert.Equal("2\t2\t2\t2\t2\t0", Sql(db, "SELECT (SELECT GROUP_CONCAT(AssetID) FROM tblAssets), (SELECT GROUP_CONCAT(AssetID) FROM tblAssetCustom), " +
                "(SELECT GROUP_CONCAT(AssetID) FROM tblSoftware), (SELECT GROUP_CONCAT(AssetID) FROM tblAssetMacAddress), (SELECT GROUP_CONCAT(AssetID) FROM tblVmwareGuest), " +
                "(SELECT COUNT(*) FROM tblAssetRelations)"));
        });

    [Fact]
    public Task Cleanup_removes_old_unlinked_recognition_data_and_the_version_notices_once_servers_agree() => RunService(Db + "_recognition", 19712,
        $"INSERT INTO tsysASServers (ServerName, Version) VALUES ('{ThisServer}', '1.0.0.0');" +
        "INSERT INTO tblAssets (AssetID, AssetName, Mac) VALUES (1, 'pc', 'AA');" +
        "INSERT INTO tblDeviceFingerPrint (Id, MacAddress, AssetId, Lastseen) VALUES (1, 'AA', 1, NOW() - INTERVAL 30 DAY), (2, 'BB', 99, NOW() - INTERVAL 30 DAY), (3, 'CC', 99, NOW());" +
        $"INSERT INTO tblDeviceFingerPrintData (MacAddress, Protocol, Lastchanged) VALUES ('BB', 0, NOW() - INTERVAL 30 DAY), ('AA', {(int)Miletra.PassiveScanning.Domain.CaptureProtocol.Http}, NOW() - INTERVAL 30 DAY), ('AA', 0, NOW() - INTERVAL 30 DAY);" +
        "INSERT INTO tblDeviceRecognition (Id, MacAddress, Lastchanged) VALUES (1, 'AA', NOW() - INTERVAL 30 DAY), (2, 'DD', NOW() - INTERVAL 30 DAY), (3, 'CC', NULL);" +
        "INSERT INTO tsysRecognitionQueue (Id, AssetID, Queued) VALUES (1, 1, NOW() - INTERVAL 30 DAY), (2, 99, NOW() - INTERVAL 30 DAY), (3, 98, NOW());" +
        "INSERT INTO tsysInstallationNotifications (NotificationType, Title) VALUES (2, 'version mismatch'), (1, 'sync server down')", async (_, _) =>
        {
            var db = Db + "_recognition";
            Assert.Equal("Success\tSuccess", await ServiceJobsTests.Eventually(() => Sql(db,
                "SELECT RemoveOldRecognitionData, RemoveOldLocalInstallationNotifications FROM tsysCleanupConfiguration"), "Success\tSuccess"));
            // older than 14 days and linked to no asset (nor fingerprint) go; the HTTP user agents go by age alone
            Assert.Equal("1\n3", Sql(db, "SELECT Id FROM tblDeviceFingerPrint ORDER BY Id"));
            Assert.Equal("AA\t0", Sql(db, "SELECT MacAddress, Protocol FROM tblDeviceFingerPrintData"));
            Assert.Equal("1\n3", Sql(db, "SELECT Id FROM tblDeviceRecognition ORDER BY Id"));
            Assert.Equal("1\n3", Sql(db, "SELECT Id FROM tsysRecognitionQueue ORDER BY Id"));
            // the one server runs one version: its mismatch notice is settled
            Assert.Equal("sync server down", Sql(db, "SELECT Title FROM tsysInstallationNotifications"));
        });

    [Fact]
    public Task Uni_table_cleanup_removes_unrated_software_names_no_asset_has_and_whose_history_ended_before_its_days() => RunService(Db + "_unis", 19785,
        $"INSERT INTO tsysASServers (ServerName, Version, UniTableCleanupDays, CleanSoftwareUnis) VALUES ('{ThisServer}', '1.0.0.0', 30, 1);" +
        "INSERT INTO tblSoftwareUni (SoftID, softwareName, Approved, Added) VALUES (1, 'windows', 0, NULL), (2, 'mac', 0, NULL), (3, 'linux', 0, NULL), " +
        "(4, 'removed long ago', 0, NULL), (5, 'removed lately', 0, NULL), (6, 'approved', 1, NULL), (7, 'never used, old', 0, NOW() - INTERVAL 60 DAY), (8, 'new', 0, NOW());" +
        "INSERT INTO tblSoftware (AssetID, softID) VALUES (1, 1); INSERT INTO tblMacApplications (AssetID, Name, SoftwareUniID) VALUES (2, 'mac', 2);" +
        "INSERT INTO tblLinuxSoftware (AssetID, SoftwareUniID) VALUES (3, 3);" +
        "INSERT INTO tblSoftwareHist (AssetID, softid, Action, lastchanged) VALUES (1, 4, 2, NOW() - INTERVAL 60 DAY), (1, 5, 1, NOW() - INTERVAL 60 DAY), " +
        "(1, 5, 2, NOW() - INTERVAL 2 DAY), (1, 6, 2, NOW() - INTERVAL 60 DAY)", async (_, _) =>
        {
            var db = Db + "_unis";
            Assert.Equal("Success", await ServiceJobsTests.Eventually(() => Sql(db, "SELECT UniTableHistory FROM tsysCleanupConfiguration"), "Success"));
            Assert.Equal("1\n2\n3\n5\n6\n8", Sql(db, "SELECT SoftID FROM tblSoftwareUni ORDER BY SoftID"));
        });

    [Fact]
    public Task Entra_id_cleanup_removes_the_users_read_as_disabled_with_their_memberships_and_scans() => RunService(Sql("mysql", "DROP DATABASE IF EXISTS miletra_svc10c_entra") + "miletra_svc10c_entra", 19820,
        $"INSERT INTO tsysASServers (ServerName, Version, RemoveDisabledAzureAdUsers) VALUES ('{ThisServer}', '1.0.0.0', 1);" +
        "INSERT INTO tblAzureAdUser (Id, UserPrincipalName, AccountEnabled) VALUES ('00000000-0000-0000-0000-000000000001', 'gone@example.com', 0), " +
        "('00000000-0000-0000-0000-000000000002', 'kept@example.com', 1), ('00000000-0000-0000-0000-000000000003', NULL, 0);" +
        "INSERT INTO tblAzureAdGroup (Id, DisplayName) VALUES ('00000000-0000-0000-0000-0000000000a1', 'staff');" +
        "INSERT INTO tblAzureAdGroupMember (GroupId, UserId) VALUES ('00000000-0000-0000-0000-0000000000a1', '00000000-0000-0000-0000-000000000001'), " +
        "('00000000-0000-0000-0000-0000000000a1', '00000000-0000-0000-0000-000000000002');" +
        "INSERT INTO tblAzureAdUserScan (AzureId, ScanDate) VALUES ('00000000-0000-0000-0000-000000000001', NOW()), ('00000000-0000-0000-0000-000000000002', NOW())",
        async (_, log) =>
        {
            const string db = "miletra_svc10c_entra";
            Assert.Equal("Success", await ServiceJobsTests.Eventually(() => Sql(db, "SELECT AzureActiveDirectory FROM tsysCleanupConfiguration"), "Success"));
            // disabled users go, the one without a name too, with their memberships and scans; the group and the enabled user stay
            Assert.Equal("kept@example.com", Sql(db, "SELECT UserPrincipalName FROM tblAzureAdUser"));
            Assert.Equal("00000000-0000-0000-0000-000000000002", Sql(db, "SELECT UserId FROM tblAzureAdGroupMember"));
            Assert.Equal("00000000-0000-0000-0000-000000000002", Sql(db, "SELECT AzureId FROM tblAzureAdUserScan"));
            Assert.Equal("staff", Sql(db, "SELECT DisplayName FROM tblAzureAdGroup"));
            Assert.DoesNotContain("CLEANUP RemoveDisabledAzureAdUsers", log());
        }, prepare: AppSettings("<add key=\"FeatureToggle.MsGraphAzureAdScanning\" value=\"1\" />"));

    [Fact]
    public Task Entra_id_cleanup_waits_while_one_of_this_servers_targets_is_being_scanned() => RunService(Sql("mysql", "DROP DATABASE IF EXISTS miletra_svc10c_entrawait") + "miletra_svc10c_entrawait", 19822,
        $"INSERT INTO tsysASServers (ServerName, Version, RemoveDisabledAzureAdUsers) VALUES ('{ThisServer}', '1.0.0.0', 1);" +
        $"INSERT INTO tsysAzureAdScanningTargets (Servername, Name, ScanIsRunning) VALUES ('{ThisServer}', 'contoso', 1), ('other', 'fabrikam', 1), ('{ThisServer}', 'idle', 0);" +
        "INSERT INTO tblAzureAdUser (Id, UserPrincipalName, AccountEnabled) VALUES ('00000000-0000-0000-0000-000000000001', 'gone@example.com', 0)",
        async (_, log) =>
        {
            Assert.Contains("Azure Entra ID cleanup skipped because Azure Entra ID scanning is running on scan targets: contoso.",
                await ServiceJobsTests.Eventually(log, "Azure Entra ID cleanup skipped"));
            Assert.Equal("gone@example.com", Sql("miletra_svc10c_entrawait", "SELECT UserPrincipalName FROM tblAzureAdUser"));
        }, prepare: AppSettings("<add key=\"FeatureToggle.MsGraphAzureAdScanning\" value=\"1\" />"));
}
