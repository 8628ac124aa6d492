using System.Reflection;
using PrineMex;
using PrineMex.Jobs;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The Chrome OS and VMware Workspace ONE UEM (AirWatch) scanning jobs on the service's wiring, with targets and credentials stored as
/// the web console stores them (tsys*ScanningTargets, tsys*ScanningTargetCredentials, tsysCredentials types 14 and 15). Both jobs stop
/// first at their licence check (HasAccessToFeatures; without a licence: "Skipping … due to outdated unlimited asset license") and then
/// at the asset-creation check (ShouldStopAssetCreation: over the licence's asset limit with no cloud link), so these tests begin behind
/// both: the Workspace ONE job's HandleCredentials on the flagged targets as HandleTargets calls it; for Chrome OS, whose loop sits in
/// ScanTargets right after the check, the credential lookup and check that loop makes for each target.
/// The credentials here are the ones the jobs check before any API call: incomplete ones and none.
/// </summary>
[Collection("PrineMex in-process")] // the service's static DB and configuration: one in-process scan test at a time
public class CloudTargetScanTests
{
    private const string Db = "svc9_cloud";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    public CloudTargetScanTests() { Assert.NotNull(Wiring); ServiceStart.ScanConfig.ThisServer = ThisServer; SavePipelineTests.Use(Db); }

    private static object Call<TJob>(string method, params object[] args) where TJob : class
        => typeof(TJob).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(DiContainer.GetInstance<TJob>(), args);

    [Fact]
    public void The_chrome_os_job_takes_each_flagged_targets_credentials_in_priority_order_and_finds_what_they_lack()
    {
        Sql(Db, "DELETE FROM tsysChromeOsScanningTargets; DELETE FROM tsysChromeOsScanningTargetCredentials;" +
                "INSERT INTO tsysCredentials (CredID, Credname, Credtype, Username, JsonKey) VALUES (141, 'cros-nokey', 14, 'admin@example.test', NULL), (142, 'cros-empty', 14, NULL, ' ');" +
                // 1: two incomplete credentials; 2: none; 3: not flagged; 4: another server's
                $"INSERT INTO tsysChromeOsScanningTargets (ScanningTargetId, Servername, ScanNow, ErrorText) VALUES (1, '{ThisServer}', 1, 'old'), (2, '{ThisServer}', 1, NULL), " +
                $"(3, '{ThisServer}', 0, 'kept'), (4, 'other', 1, NULL);" +
                "INSERT INTO tsysChromeOsScanningTargetCredentials (ScanningTargetId, CredID, Priority) VALUES (1, 142, 2), (1, 141, 1), (4, 141, 1)");
        SavePipelineTests.Use(Db); // the configuration refresh reads the targets of this server (as the start set it) and their credentials

        // the job's loop over its flagged targets (inline in ScanTargets, after the asset-creation check): each target's credentials
        // in their priority order, and what each lacks before it may be sent to the Google API
        var credentials = ServiceStart.ScanConfig.CredentialManager.GetCredentialsForChromeOsTarget(1);
        Assert.Equal("cros-nokey: missing JSON key; cros-empty: missing username, JSON key",
            string.Join("; ", credentials.Select(c => $"{c.DisplayName}: {PrineMex.Utilities.HttpClient.CredentialCompleteness.DescribeMissingChromeOsData(c)}")));
        Assert.Empty(ServiceStart.ScanConfig.CredentialManager.GetCredentialsForChromeOsTarget(2));
        Assert.Equal("1 2 3", string.Join(" ", ServiceStart.ScanConfig.ChromeOsScanningTargetCache.CachedItems.Select(t => t.Id)));
    }

    [Fact]
    public void The_workspace_one_job_records_what_each_targets_credentials_lack_and_clears_scan_now()
    {
        Sql(Db, "DELETE FROM tsysAirWatchScanningTargets; DELETE FROM tsysAirWatchScanningTargetCredentials;" +
                "INSERT INTO tsysCredentials (CredID, Credname, Credtype, Username, Password, ApiKey, ApiURL) VALUES " +
                "(151, 'uem-nourl', 15, 'uem', 'secret', 'key', NULL), (152, 'uem-nokey', 15, 'uem', NULL, NULL, 'https://127.0.0.1:19720')");
        Sql(Db, $"INSERT INTO tsysAirWatchScanningTargets (ScanningTargetId, Servername, ScanNow) VALUES (1, '{ThisServer}', 1), (2, '{ThisServer}', 1);" +
                "INSERT INTO tsysAirWatchScanningTargetCredentials (ScanningTargetId, CredID, Priority) VALUES (1, 151, 1), (1, 152, 2)");
        SavePipelineTests.Use(Db); // the configuration refresh reads the targets of this server (as the start set it) and their credentials

        // HandleTargets past its asset-creation check: the flagged targets of the cache, then the cache reloaded
        var flagged = ServiceStart.ScanConfig.VMwareWorkspaceOneUemScanningTargetCache.CachedItems.Where(t => t.IsScanNow()).ToList();
        Call<VMwareWorkspaceOneUemScanningJob>("HandleCredentials", flagged);
        ServiceStart.ScanConfig.VMwareWorkspaceOneUemScanningTargetCache.ForceUpdate();
        Assert.DoesNotContain(ServiceStart.ScanConfig.VMwareWorkspaceOneUemScanningTargetCache.CachedItems, t => t.IsScanNow());

        Assert.Equal("1\t0\t1\tNo valid credentials: uem-nourl: missing server URL; uem-nokey: missing password, API key\n2\t0\t1\tNo credentials found",
            Sql(Db, "SELECT ScanningTargetId, ScanNow + 0, LastScanned IS NOT NULL, ErrorText FROM tsysAirWatchScanningTargets ORDER BY ScanningTargetId"));
    }

    /// <summary>The relay sync's low-memory branch (SynchronizeEchoAssetsJob, past its licence check and the relay guard): its
    /// notification for the web console's menu is added once, however many runs find too little memory.</summary>
    [Fact]
    public void The_relay_syncs_low_memory_notification_is_shown_once()
    {
        Sql(Db, "DELETE FROM tsysInstallationNotifications");
        Call<SynchronizeEchoAssetsJob>("NotifyAndLogHighMemoryUsage");
        Call<SynchronizeEchoAssetsJob>("NotifyAndLogHighMemoryUsage");

        Assert.Equal($"1\t1\tProcessing LsAgent scans via the Cloud relay failed on scan server {ThisServer}",
            Sql(Db, "SELECT COUNT(*), MIN(Criticality), MIN(Title) FROM tsysInstallationNotifications"));
    }

    /// <summary>The relay sync's end after a pull (past its licence check, the relay guard, the memory check and the pull itself,
    /// ScanFileManager.ProcessScans, which is not written): the sync time is saved to the relay's row, the other rows stay.</summary>
    [Fact]
    public void The_relay_sync_saves_its_sync_time_to_the_relays_row()
    {
        const string key = "99999999-0000-0000-0000-000000000019";
        Sql(Db, $"DELETE FROM tblEchoRelayConfig; INSERT INTO tblEchoRelayConfig (ServerName, RelayKey, Enabled) VALUES ('{ThisServer}', '{key}', 1), ('other', NULL, 0)");
        var factory = DiContainer.GetInstance<PrineMex.IBL.Echo.IEchoRelayConfigManagerFactory>();
        using var context = DiContainer.GetInstance<Miletra.EF.Toolkit.IDbContextFactory>().Create();
        using PrineMex.IBL.Echo.IEchoRelayConfigManager manager = factory.Create(ServiceStart.ScanConfig.TsysAsServersCache.ThisServer, ServiceStart.ScanConfig.CredentialEncryption);
        var config = manager.GetEchoRelayConfig(context, ThisServer);
        config.LastDataSync = new DateTime(2026, 12, 19, 13, 0, 0);
        manager.UpdateRelayConfig(config, context);

        Assert.Equal($"{ThisServer}\t1\t2026-12-19 13:00:00\nother\t0\tNULL", Sql(Db, "SELECT ServerName, Enabled + 0, LastDataSync FROM tblEchoRelayConfig ORDER BY ServerName = 'other', ServerName"));
    }
}
