using System.Configuration;
using System.Reflection;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using GoogleAdmin;
using PrineMex;
using PrineMex.Domain;
using PrineMex.Jobs;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Strings;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The Chrome OS scanning job's scan and save (ChromeOsManager) against the Google Admin stand-in on http://127.0.0.1:19881 (the
/// service-account key's token_uri and the appSetting ChromeOsApiUrl), with the target, credential and mapping stored as the web
/// console stores them. The job stops first at its licence check (HasAccessToFeatures) and then at the asset-creation check
/// (ShouldStopAssetCreation), and its loop over the flagged targets sits in ScanTargets right after that check, so these tests begin
/// behind both: each does for a flagged target what that loop does with a credential (its check, scan and save with the job's own
/// LogAsset).
/// </summary>
[Collection("PrineMex in-process")] // the service's static DB and configuration: one in-process scan test at a time
public class ChromeOsScanTests : IDisposable
{
    private const string Db = "miletra_cros_test";
    private const int Port = 19881;
    private static readonly object Wiring = Wire();
    private readonly RSA _key = RSA.Create(2048);
    private readonly string _devices = Path.Combine(Path.GetTempPath(), $"cros-devices-{Guid.NewGuid():N}.json");
    private readonly GoogleAdminStub _google;

    public ChromeOsScanTests()
    {
        Assert.NotNull(Wiring);
        ServiceStart.ScanConfig.ThisServer = ThisServer;
        SavePipelineTests.Use(Db);
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "db", "create.sh"))) root = Path.GetDirectoryName(root)!;
        File.Copy(Path.Combine(root, "stubs", "GoogleAdmin", "samples", "devices.json"), _devices);
        _google = new GoogleAdminStub(_key.ExportSubjectPublicKeyInfoPem(), _devices, Port, pageSize: 1);
    }

    public void Dispose() { _google.Dispose(); _key.Dispose(); File.Delete(_devices); }

    private static object Wire()
    {
        Assert.NotNull(SavePipelineTests.Wiring);
        // the configuration file is read once per process: the API's address goes into the one in use
        var inUse = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        inUse.AppSettings.Settings.Remove("ChromeOsApiUrl");
        inUse.AppSettings.Settings.Add("ChromeOsApiUrl", $"http://127.0.0.1:{Port}");
        inUse.Save();
        ConfigurationManager.RefreshSection("appSettings");
        return SavePipelineTests.WireOwn(Db);
    }

    /// <summary>A service-account key as the Google Admin console hands it out, its token_uri the given endpoint.</summary>
    private static string KeyJson(RSA key, string tokenUri) => new JsonObject
    {
        ["type"] = "service_account", ["project_id"] = "miletra-test", ["private_key_id"] = "k1", ["private_key"] = key.ExportPkcs8PrivateKeyPem(),
        ["client_email"] = "scanner@miletra-test.iam.gserviceaccount.com", ["client_id"] = "100000000000000000001", ["token_uri"] = tokenUri,
    }.ToJsonString();

    /// <summary>The flagged target's credential, stored as the console stores a Chrome OS credential (type 14) and its mapping.</summary>
    private static SystemCredential StoredCredential(string keyJson)
    {
        Sql(Db, "DELETE FROM tsysChromeOsScanningTargets; DELETE FROM tsysChromeOsScanningTargetCredentials; DELETE FROM tsysCredentials WHERE CredID = 161;" +
                $"INSERT INTO tsysChromeOsScanningTargets (ScanningTargetId, Servername, ScanNow) VALUES (1, '{ThisServer}', 1);" +
                "INSERT INTO tsysChromeOsScanningTargetCredentials (ScanningTargetId, CredID, Priority) VALUES (1, 161, 1)");
        Sql(Db, "INSERT INTO tsysCredentials (CredID, Credname, Credtype, Username, JsonKey) VALUES (161, 'cros-admin', 14, 'admin@example.test', '" + keyJson.Replace("\\", "\\\\") + "')");
        SavePipelineTests.Use(Db);
        var target = Assert.Single(ServiceStart.ScanConfig.ChromeOsScanningTargetCache.CachedItems, t => t.IsScanNow());
        var credential = Assert.Single(ServiceStart.ScanConfig.CredentialManager.GetCredentialsForChromeOsTarget(target.Id));
        Assert.Null(CredentialCompleteness.DescribeMissingChromeOsData(credential));
        // as ScanTargets hands it to the manager
        return new SystemCredential(credential.DisplayName ?? string.Empty, credential.Username, credential.Password.SecureStringToString() ?? string.Empty)
            { JsonKey = credential.JsonKey.SecureStringToString() };
    }

    /// <summary>What ScanTargets does with a credential the check let in: the scan, then the save with the job's LogAsset.</summary>
    private static void ScanAndSave(SystemCredential credential)
    {
        var manager = DiContainer.GetInstance<IChromeOsManager>();
        Assert.Equal(CredentialCheckResult.SUCCESS, (CredentialCheckResult)manager.IsValidCredential(credential));
        var results = manager.ScanTarget(credential.Username, credential.JsonKey).ToList();
        var logAsset = (Action<Asset, Miletra.EF.Toolkit.IDbContext>)Delegate.CreateDelegate(typeof(Action<Asset, Miletra.EF.Toolkit.IDbContext>),
            DiContainer.GetInstance<ChromeOsScanningJob>(), typeof(ChromeOsScanningJob).GetMethod("LogAsset", BindingFlags.NonPublic | BindingFlags.Instance)!);
        manager.SaveChromeOsDevices(results, logAsset);
    }

    [Fact]
    public void The_scan_saves_each_device_as_a_chrome_os_asset_and_the_next_scan_updates_it()
    {
        Sql(Db, "DELETE FROM tblAssets; DELETE FROM tblAssetCustom; DELETE FROM tblChromeOs; DELETE FROM tblChromeOsRecentUsers; DELETE FROM tblChromeOsVolumes;" +
                "DELETE FROM tblChromeOsTpm; DELETE FROM tblChromeOsActiveTimeRanges; DELETE FROM tblScanHistory");
        var credential = StoredCredential(KeyJson(_key, _google.TokenUri.ToString()));

        ScanAndSave(credential);

        // two pages of one device each (the stand-in's page size): the second asked with the first's nextPageToken
        Assert.Contains(_google.Requests, r => r.Contains("pageToken=1") && r.EndsWith(" 200"));
        Assert.Equal("CB-0001\t84\tA4:B1:C2:D3:E4:01\t10.20.30.41\t128\t1\t5CD0123ABC\tHP Chromebook 14 G7\n" +
                     "NXHQ3EF00A\t84\t00:E0:4C:68:00:02\tNULL\t128\t1\tNXHQ3EF00A\tAcer Chromebook Spin 714",
            Sql(Db, "SELECT a.AssetName, a.Assettype, a.Mac, a.IPAddress, a.ScannedBy, a.ChromeOsId = c.ChromeOsId, u.Serialnumber, u.Model FROM tblAssets a " +
                    "JOIN tblChromeOs c ON c.AssetID = a.AssetID JOIN tblAssetCustom u ON u.AssetID = a.AssetID ORDER BY a.AssetID"));
        Assert.Equal("4f7c2a10-1d2e-4b8a-9a51-0c1d2e3f4a01\tACTIVE\t/Sales/EU\talice@example.test\t131.0.6778.191\tVerified\t1\t2026-12-18 09:12:44\t2031-06-01 00:00:00\n" +
                     "4f7c2a10-1d2e-4b8a-9a51-0c1d2e3f4a02\tDISABLED\t/Sales\tNULL\t130.0.6723.126\tDev\tNULL\t2026-11-30 16:40:00\tNULL",
            Sql(Db, "SELECT DeviceId, Status, OrgUnitPath, AnnotatedUser, OsVersion, BootMode, WillAutoRenew + 0, LastSync, SupportEndDate FROM tblChromeOs ORDER BY AssetID"));
        // the console's last user is the highest id: the API lists the most recent first
        Assert.Equal("alice@example.test", Sql(Db, "SELECT Email FROM tblChromeOsRecentUsers ORDER BY Id DESC LIMIT 1"));
        Assert.Equal("/media/archive 40112345088 61203283968|322e3000 43524f53 1|2026-12-18 5400000|2",
            Sql(Db, "SELECT CONCAT((SELECT CONCAT_WS(' ', VolumeId, StorageFree, StorageTotal) FROM tblChromeOsVolumes), '|', " +
                    "(SELECT CONCAT_WS(' ', Family, ManufacturerCode, ModelNumber) FROM tblChromeOsTpm), '|', " +
                    "(SELECT CONCAT_WS(' ', `Date`, ActiveTime) FROM tblChromeOsActiveTimeRanges ORDER BY `Date` DESC LIMIT 1), '|', (SELECT COUNT(*) FROM tblScanHistory))"));

        // the second device is enabled again and updated, the first seen at another address; a new asset number is given to neither
        File.WriteAllText(_devices, File.ReadAllText(_devices).Replace("\"DISABLED\"", "\"ACTIVE\"").Replace("130.0.6723.126", "131.0.6778.191").Replace("10.20.30.41", "10.20.30.42"));
        ScanAndSave(credential);

        Assert.Equal("2\t2\tACTIVE ACTIVE\t131.0.6778.191 131.0.6778.191\t2\t2\t4",
            Sql(Db, "SELECT (SELECT COUNT(*) FROM tblAssets), COUNT(*), GROUP_CONCAT(Status ORDER BY AssetID SEPARATOR ' '), GROUP_CONCAT(OsVersion ORDER BY AssetID SEPARATOR ' '), " +
                    "(SELECT COUNT(*) FROM tblChromeOsRecentUsers), (SELECT COUNT(*) FROM tblChromeOsActiveTimeRanges), (SELECT COUNT(*) FROM tblScanHistory) FROM tblChromeOs"));
        // the address with its number, as the other scans save it
        Assert.Equal("10.20.30.42\t169090602", Sql(Db, "SELECT IPAddress, IPnumeric FROM tblAssets WHERE IPAddress IS NOT NULL"));
    }

    /// <summary>The check ScanTargets makes before a scan: a key of another key pair is refused by the token endpoint, a token endpoint
    /// that cannot be reached is a connection error (the job stops trying credentials there).</summary>
    [Fact]
    public void A_key_google_does_not_know_is_refused_and_an_unreachable_google_is_a_connection_error()
    {
        using var otherKey = RSA.Create(2048);
        var manager = DiContainer.GetInstance<IChromeOsManager>();
        var refused = StoredCredential(KeyJson(otherKey, _google.TokenUri.ToString()));

        var result = (CredentialCheckResult)manager.IsValidCredential(refused);

        Assert.Equal(CredentialCheckResult.REQUEST_FAILED, result);
        Assert.Contains(_google.Requests, r => r == "POST /token 400");
        Assert.DoesNotContain(_google.Requests, r => r.StartsWith("GET "));

        var unreachable = new SystemCredential("cros-admin", "admin@example.test", "") { JsonKey = KeyJson(_key, "http://127.0.0.1:19899/token") };
        Assert.Equal(CredentialCheckResult.CONNECTION_ERROR, (CredentialCheckResult)manager.IsValidCredential(unreachable));
    }
}
