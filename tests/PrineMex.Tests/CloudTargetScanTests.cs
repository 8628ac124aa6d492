using System.Reflection;
using PrineMex;
using PrineMex.Jobs;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The Chrome OS and VMware Workspace ONE UEM (AirWatch) scanning jobs on the service's wiring, with targets and credentials stored as
/// the web console stores them (tsys*ScanningTargets, tsys*ScanningTargetCredentials, tsysCredentials types 14 and 15). Both jobs stop
/// first at their licence check (HasAccessToFeatures; without a licence: "Skipping … due to outdated unlimited asset license"), so these
/// tests begin behind it: they call the job's scan of its targets (ScanTargets / HandleTargets) as Execute does when the licence allows it.
/// The credentials here are the ones the jobs check before any API call: incomplete ones and none.
/// </summary>
[Collection("PrineMex in-process")] // the service's static DB and configuration: one in-process scan test at a time
public class CloudTargetScanTests
{
    private const string Db = "svc9_cloud";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    public CloudTargetScanTests() { Assert.NotNull(Wiring); SavePipelineTests.Use(Db); }

    private static void RunPastLicence<TJob>(string scan) where TJob : class
    {
        ServiceStart.ScanConfig.ThisServer = ThisServer; // as the start sets it
        var job = DiContainer.GetInstance<TJob>();
        typeof(TJob).GetMethod(scan, BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(job, null);
    }

    [Fact]
    public void The_chrome_os_job_records_what_each_targets_credentials_lack_and_clears_scan_now()
    {
        Sql(Db, "DELETE FROM tsysChromeOsScanningTargets; DELETE FROM tsysChromeOsScanningTargetCredentials;" +
                "INSERT INTO tsysCredentials (CredID, Credname, Credtype, Username, JsonKey) VALUES (141, 'cros-nokey', 14, 'admin@example.test', NULL), (142, 'cros-empty', 14, NULL, ' ');" +
                // 1: two incomplete credentials; 2: none; 3: not flagged; 4: another server's
                $"INSERT INTO tsysChromeOsScanningTargets (ScanningTargetId, Servername, ScanNow, ErrorText) VALUES (1, '{ThisServer}', 1, 'old'), (2, '{ThisServer}', 1, NULL), " +
                $"(3, '{ThisServer}', 0, 'kept'), (4, 'other', 1, NULL);" +
                "INSERT INTO tsysChromeOsScanningTargetCredentials (ScanningTargetId, CredID, Priority) VALUES (1, 142, 2), (1, 141, 1), (4, 141, 1)");
        SavePipelineTests.Use(Db);

        RunPastLicence<ChromeOsScanningJob>("ScanTargets");

        Assert.Equal("1\t0\t1\tNo valid credentials: cros-nokey: missing JSON key; cros-empty: missing username, JSON key\n" +
                     "2\t0\t1\tNo credentials found\n3\t0\t0\tkept\n4\t1\t0\tNULL",
            Sql(Db, "SELECT ScanningTargetId, ScanNow + 0, LastScanned IS NOT NULL, ErrorText FROM tsysChromeOsScanningTargets ORDER BY ScanningTargetId"));
    }

    [Fact]
    public void The_workspace_one_job_records_what_each_targets_credentials_lack_and_clears_scan_now()
    {
        Sql(Db, "DELETE FROM tsysAirWatchScanningTargets; DELETE FROM tsysAirWatchScanningTargetCredentials;" +
                "INSERT INTO tsysCredentials (CredID, Credname, Credtype, Username, Password, ApiKey, ApiURL) VALUES " +
                "(151, 'uem-nourl', 15, 'uem', 'secret', 'key', NULL), (152, 'uem-nokey', 15, 'uem', NULL, NULL, 'https://127.0.0.1:19720')");
        Sql(Db, $"INSERT INTO tsysAirWatchScanningTargets (ScanningTargetId, Servername, ScanNow) VALUES (1, '{ThisServer}', 1), (2, '{ThisServer}', 1);" +
                "INSERT INTO tsysAirWatchScanningTargetCredentials (ScanningTargetId, CredID, Priority) VALUES (1, 151, 1), (1, 152, 2)");
        SavePipelineTests.Use(Db);

        RunPastLicence<VMwareWorkspaceOneUemScanningJob>("HandleTargets");

        Assert.Equal("1\t0\t1\tNo valid credentials: uem-nourl: missing server URL; uem-nokey: missing password, API key\n2\t0\t1\tNo credentials found",
            Sql(Db, "SELECT ScanningTargetId, ScanNow + 0, LastScanned IS NOT NULL, ErrorText FROM tsysAirWatchScanningTargets ORDER BY ScanningTargetId"));
    }

    /// <summary>The relay sync's low-memory branch (SynchronizeEchoAssetsJob, past its licence check and the relay guard): its
    /// notification for the web console's menu is added once, however many runs find too little memory.</summary>
    [Fact]
    public void The_relay_syncs_low_memory_notification_is_shown_once()
    {
        Sql(Db, "DELETE FROM tsysInstallationNotifications");
        RunPastLicence<SynchronizeEchoAssetsJob>("NotifyAndLogHighMemoryUsage");
        RunPastLicence<SynchronizeEchoAssetsJob>("NotifyAndLogHighMemoryUsage");

        Assert.Equal($"1\t1\tProcessing LsAgent scans via the Cloud relay failed on scan server {ThisServer}",
            Sql(Db, "SELECT COUNT(*), MIN(Criticality), MIN(Title) FROM tsysInstallationNotifications"));
    }
}
