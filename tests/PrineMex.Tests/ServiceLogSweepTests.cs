using System.Reflection;
using PrineMex;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// Faults the service's debug log showed on the lab's stand-ins: the Windows scan of the WMI stand-in's computer
/// (stubs/System.Management/samples/winlab01.json at 127.0.0.1) with its working credential, the SSH scan of 127.0.0.1 and an agent's
/// Linux scan. Without a licence the scans end at their asset-creation check, so the in-process tests begin behind it as
/// WindowsScanTests and LinuxSshScanTests do, on the service's own DI wiring and a database of this class.
/// </summary>
[Collection("PrineMex in-process")]
public class ServiceLogSweepTests
{
    private const string Db = "miletra_slg_test";
    private static readonly object Wiring = Wire();

    public ServiceLogSweepTests() { Assert.NotNull(Wiring); SavePipelineTests.Use(Db); ServiceStart.ScanConfig.ThisServer = ThisServer; }

    private static object Wire()
    {
        Environment.SetEnvironmentVariable("MILETRA_WMI_DIR", Path.Combine(RepoRoot(), "stubs", "System.Management", "samples"));
        var wiring = SavePipelineTests.WireOwn(Db);
        // the computer's working credential; it and the Linux computer are assets already (without a licence no new one is made)
        Sql(Db, "INSERT INTO tsysCredentials (CredID, Credname, Credtype, Username, Password) VALUES (2, 'lab admin', 1, 'labadmin', 'Lab-Pass1'), (3, 'ssh', 3, 'sensortest', 'sensortest');" +
                "INSERT INTO tsysUniqueIpCredentials (IpAddress, CredID, Priority) VALUES ('127.0.0.1', 2, 0);" +
                "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, Assettype) VALUES (1, 'WORKGROUP\\\\WINLAB01\\\\', 'WINLAB01', -1), (70, 'linux-asset', 'linux', 11);" +
                $"UPDATE tsysASServers SET Version = '1.0.0.0' WHERE ServerName = '{ThisServer}'");
        ServiceStart.CaseInsensitiveCache ??= new(StringComparer.InvariantCultureIgnoreCase);
        SavePipelineTests.Use(Db);
        using (var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection()) DiContainer.GetInstance<IAssetCleanup>().ClearStaleData(connection);
        return wiring;
    }

    // ComputerScanner's driver steps read the manager's lists with .ToList(): declared as dynamic, the extension method did not bind
    // at run time (RuntimeBinderException, logged as a connection error of the section), so no driver was saved
    [Fact]
    public void A_windows_scan_with_a_working_credential_saves_the_computers_drivers()
    {
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.AssetName = asset.AssetUnique = "WINLAB01";
        asset.IpAddress = asset.OldIpAddress = "127.0.0.1";
        asset.ScanMethod = ScanMethod.ByAssetID;
        asset.TblWaitTime = ServiceStart.ScanConfig.TsysWaitTime.GetData().ToDictionary(p => p.ItemName, p => p, StringComparer.OrdinalIgnoreCase);
        asset.Credentials.AddAll(ServiceStart.ScanConfig.CredentialManager.GetAllCredentialsForAsset(asset, asset.OldIpAddress, false));
        asset.WmiInfo.Options = new System.Management.ConnectionOptions { Timeout = TimeSpan.FromSeconds(30) };
        using (var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection())
        {
            PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
            // the scan goes on past the drivers until GeneratedExtensions.CheckQualifyAndExposeData, which no file defines
            var scanner = DiContainer.GetInstance<PrineMex.Interfaces.IComputerScanning>();
            Assert.Throws<TargetInvocationException>(() => typeof(ComputerScanner).GetMethod("RunNormalScan", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(scanner, [asset, connection]));
        }
        Assert.Equal("disk\tRunning\nlabnet\tRunning", Sql(Db, "SELECT Name, State FROM tblSystemDriver WHERE AssetID = 1 ORDER BY Name"));
        Assert.Equal("Lab Ethernet\t12.18.9.7", Sql(Db, "SELECT DeviceName, DriverVersion FROM tblPnpSignedDriver WHERE AssetID = 1"));
        Assert.Equal("Lab Laser PCL6,3,Windows x64\tLab Laser (2nd floor)", Sql(Db, "SELECT d.Name, v.PrinterName FROM tblPrinterDriver d JOIN tblPrinterDriverDevice v ON v.AssetID = d.AssetID"));
    }

    // the SSH login did not set LoginSucceeded, which the save requires of a Linux asset before it stamps LastSeen: an SSH-scanned
    // computer was never seen
    [Fact]
    public void A_linux_computer_scanned_over_ssh_is_seen()
    {
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        (asset.IpAddress, asset.AssetUnique, asset.AssetType, asset.ScannedBy) = ("127.0.0.1", "linux-asset", AssetTypes.Linux, ScannedBy.IpScan);
        asset.PortScanner = new PrineMex.Utilities.IpScanning.PortScanner(asset.IpAddress, 2);
        asset.Credentials.Add([new PrineMex.Utilities.Credentials.Credential(PrineMex.DL.Infrastructure.DB.Instance.ExecuteDataset("SELECT * FROM tsysCredentials WHERE CredID = 3").Rows[0])]);
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        typeof(IpScanner).GetMethod("ScanSshPort", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, [asset, connection, 22]);
        IpScanner.ProcessAsset(asset, connection, DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>(), false, false,
            new Dictionary<AssetField, AssetChangeSource>(), new Miletra.PassiveScanning.Domain.FingerPrintCollection());

        Assert.Equal("1", Sql(Db, "SELECT COUNT(*) FROM tblAssets WHERE AssetID = 70 AND Lastseen IS NOT NULL"));
    }

    // SMBiosItem was a plain dictionary: the BIOS save's item["ReleaseDate"]?.Value threw for a BIOS without a release date (logged
    // as an error of the section)
    [Fact]
    public void An_agents_linux_bios_without_a_release_date_is_saved_without_an_error()
    {
        Sql(Db, "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, Mac, AssetType) VALUES (72, 'old72', 'old', '192.0.2.72', '02:00:ac:de:00:72', 11)");
        // the service's log, as its program's appenders get it
        var repository = (log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository(typeof(PrineMex.Logging.Logger).Assembly);
        var (log, configured) = (new log4net.Appender.MemoryAppender(), repository.Configured);
        repository.Root.AddAppender(log);
        repository.Configured = true;
        try
        {
            DiContainer.GetInstance<PrineMex.BL.Echo.IEchoManager>().SaveLinuxOrMacScan(new PrineMex.Domain.Echo.LsScanInfo { AssetId = Guid.NewGuid(), AgentScanSource = LsAgentScanSource.Direct, DecompressedData = """
                {"ScanResultType": 0, "LsAgentVersion": "9.0", "MacAddresses": ["02:00:ac:de:00:72"], "System": {"NetworkNodeHostname": "lnx72"},
                 "NetworkDetection": [{"Name": "eth0", "Ip4": "192.0.2.72", "Mac": "02:00:ac:de:00:72"}],
                 "SmBiosInfo": {"BiosBiosInfo": {"Vendor": {"Value": "SeaBIOS", "MaxLength": 150}}, "MemoryDeviceInfo": [], "ProcessorInfo": []}}
                """ });
        }
        finally { repository.Root.RemoveAppender(log); repository.Configured = configured; }

        Assert.Equal("SeaBIOS", Sql(Db, "SELECT Vendor FROM tblLinuxBios WHERE AssetID = 72"));
        Assert.DoesNotContain(log.GetEvents(), e => e.RenderedMessage.Contains("Linux save tblLinuxBios"));
    }

    // the agent's Linux scan types its asset NixMachine: numbered on its own it had no tsysAssetTypes row, and the console's asset
    // lists (joined to tsysAssetTypes) left the asset out
    [Fact]
    public Task An_agents_linux_scan_leaves_its_asset_a_linux_asset() => RunService(Sql("mysql", "DROP DATABASE IF EXISTS miletra_slg_agent") + "miletra_slg_agent", 22201,
        "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, Mac, AssetType) VALUES (7, 'dev7', 'dev7', '192.0.2.7', '02:11:22:33:44:77', 11)", async (_, _) =>
        {
            Assert.Equal("lnx7\tLinux", await ServiceJobsTests.Eventually(() => Sql("miletra_slg_agent",
                "SELECT a.AssetName, t.AssetTypename FROM tblAssets a JOIN tsysAssetTypes t ON t.AssetType = a.Assettype WHERE a.AssetID = 7"), "lnx7"));
        }, prepare: dir =>
        {
            Directory.CreateDirectory(Path.Combine(dir, "agentqueue"));
            using var gzip = new System.IO.Compression.GZipStream(File.Create(Path.Combine(dir, "agentqueue", "77777777-7777-7777-7777-777777777777.Relay.lsagent.gzip")), System.IO.Compression.CompressionMode.Compress);
            gzip.Write("""{"ScanResultType":0,"LsAgentVersion":"9.0","MacAddresses":["02:11:22:33:44:77"],"System":{"NetworkNodeHostname":"lnx7"},"NetworkDetection":[{"Name":"eth0","Ip4":"192.0.2.77","Mac":"02:11:22:33:44:77"}]}"""u8);
        });
}
