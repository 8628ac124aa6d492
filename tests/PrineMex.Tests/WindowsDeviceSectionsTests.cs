using System.Reflection;
using System.Text.Json.Nodes;
using Microsoft.Extensions.DependencyInjection;
using PrineMex;
using PrineMex.Config;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The Windows scan's WMI sections (ComputerScanner.ScanWmi → WmiScanningManager.LS* → GetWMI) that save into the section tables
/// 30-service.sql holds for them, on the WMI stand-in's computer stubs/System.Management/samples/winlab04.json (127.0.0.4). Without a
/// licence ScanOneComputer stops at its asset-creation check, so the test begins behind it, on the service's own wiring, for a
/// computer that is an asset already.
/// </summary>
[Collection("PrineMex in-process")]
public class WindowsDeviceSectionsTests
{
    private const string Db = "miletra_wsec_sections";
    private static string Samples = "";   // the stand-in's computers (set by Wire, before the field below)
    private static readonly object Wiring = Wire();

    public WindowsDeviceSectionsTests() { Assert.NotNull(Wiring); Use(); }

    /// <summary>This class's database for the service's static DB and configuration (as SavePipelineTests.Use, without its shared database).</summary>
    private static void Use()
    {
        PrineMex.DL.Infrastructure.DB.Instance.ConnectionString =
            PrineMex.DL.Infrastructure.DB.EnrichConnectionString($"Data Source=127.0.0.1,3306;Initial Catalog={Db};User ID=miletra;Password=miletra");
        ServiceStart.ScanConfig.ConnectionString = PrineMex.DL.Infrastructure.DB.Instance.ConnectionString;
        ServiceStart.ScanConfig.ThisServer = ThisServer;
        var stamps = Sql(Db, $"SELECT GROUP_CONCAT(CONCAT('`', COLUMN_NAME, '` = NOW() + INTERVAL {++Switches} SECOND')) FROM information_schema.COLUMNS " +
                             "WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = 'tsysupdate' AND DATA_TYPE = 'datetime'");
        Sql(Db, $"UPDATE tsysupdate SET {stamps}");
        ServiceStart.ScanConfig.Refresh(PrineMex.DL.Infrastructure.DB.Instance, DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>());
    }

    private static object Wire()
    {
        var connectionString = $"Data Source=127.0.0.1,3306;Initial Catalog={Db};User ID=miletra;Password=miletra";
        var config = Path.Combine(Path.GetTempPath(), $"prinemex-wsec-{Guid.NewGuid():N}.config");
        File.WriteAllText(config, $"<?xml version=\"1.0\"?><configuration><connectionStrings><add name=\"miletra\" connectionString=\"{connectionString}\" /></connectionStrings></configuration>");
        AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", config);
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "db", "create.sh"))) root = Path.GetDirectoryName(root)!;
        Samples = Path.Combine(root, "stubs", "System.Management", "samples");
        Environment.SetEnvironmentVariable("MILETRA_WMI_DIR", Samples);
        Sql("mysql", $"DROP DATABASE IF EXISTS {Db}");
        using (var p = System.Diagnostics.Process.Start("bash", [Path.Combine(root, "db", "create.sh"), Db])) p.WaitForExit();
        Sql(Db, "INSERT INTO tsysCredentials (CredID, Credname, Credtype, Username, Password) VALUES (2, 'lab admin', 1, 'labadmin', 'Lab-Pass1');" +
                "INSERT INTO tsysUniqueIpCredentials (IpAddress, CredID, Priority) VALUES ('127.0.0.4', 2, 0);" +
                $"INSERT INTO tsysASServers (ServerName) VALUES ('{ThisServer}')");
        var services = new ServiceCollection();
        DiContainer.Initialize(services);
        DiContainer.SetServiceProvider(services.BuildServiceProvider());
        ServiceStart.ScanConfig = DiContainer.GetInstance<ScanConfiguration>();
        ServiceStart.ScanConfig.ThisServer = ThisServer;
        ServiceStart.ScanConfig.LicenseCache = ServiceStart.ScanConfig.BuildLicenseCache();
        PrineMex.DL.Infrastructure.DB.Instance.ConnectionString = PrineMex.DL.Infrastructure.DB.EnrichConnectionString(connectionString);
        // the start's seeding of the scan sections; PROCESS and ENVIRONMENT are off until switched on, as an administrator does
        Use();   // the configuration's caches read this database (the seeding below adds the rows they lack)
        using (var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection()) DiContainer.GetInstance<IAssetCleanup>().ClearStaleData(connection);
        Sql(Db, "UPDATE TsysWaittime SET Mode = (SELECT m FROM (SELECT Mode m FROM TsysWaittime WHERE CFGname = 'SOUND') s) WHERE CFGname IN ('PROCESS', 'ENVIRONMENT')");
        PrineMex.Utilities.DateSources.DateTimeServiceHelper.SetInstance(DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>());
        return ServiceStart.ScanConfig;
    }

    /// <summary>The WMI sections of the computer's scan (ScanOneComputer's WMI check, then ScanWmi), stored as the given asset.</summary>
    private static void Scan(int assetId, bool rescan)
    {
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.AssetID = assetId.ToString();
        asset.AssetName = "WINLAB04";
        asset.IpAddress = asset.OldIpAddress = "127.0.0.4";
        asset.ScanMethod = ScanMethod.ByAssetID;
        asset.LoggedOn = DateTime.Now;
        asset.ForceFullRescan = rescan;
        asset.TblWaitTime = ServiceStart.ScanConfig.TsysWaitTime.GetData().ToDictionary(p => p.ItemName, p => p, StringComparer.OrdinalIgnoreCase);
        asset.Credentials.AddAll(ServiceStart.ScanConfig.CredentialManager.GetAllCredentialsForAsset(asset, asset.OldIpAddress, false));
        asset.WmiInfo.Options = new System.Management.ConnectionOptions { Timeout = PrineMex.Interfaces.ScanUtils.GetWmiConnectTimeoutFromSettingsOrDefaultTo1Minute() };
        var scanner = (ComputerScanner)DiContainer.GetInstance<PrineMex.Interfaces.IComputerScanning>();
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        Assert.True((bool)typeof(ComputerScanner).GetMethod("CheckWmiAccess", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(scanner, [asset, connection, false])!);
        typeof(ComputerScanner).GetMethod("ScanWmi", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(scanner, [asset, connection]);
    }

    [Fact]
    public void The_wmi_scan_saves_the_device_sections_and_a_rescan_replaces_them()
    {
        Sql(Db, "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, Assettype, IPAddress) VALUES (150, 'WORKGROUP\\\\WINLAB04\\\\', 'WINLAB04', -1, '127.0.0.4')");
        Scan(150, false);
        Assert.Equal("150\texplorer.exe\tC:/Windows/explorer.exe\t74\t8\n150\tlabtool.exe\tC:/Program Files/Lab/labtool.exe\t5\t8\n150\tSystem Idle Process\tNULL\t8\t0",
            Sql(Db, "SELECT AssetID, Caption, REPLACE(ExecutablePath, '\\\\', '/'), Threadcount, Priority FROM tblProcesses ORDER BY Caption"));
        Assert.Equal("Generic PnP Monitor\t1920\t1080\tDesktopMonitor1", Sql(Db, "SELECT Caption, ScreenWidth, ScreenHeight, DeviceID FROM tblDesktopMonitor WHERE AssetID = 150"));
        Assert.Equal("Path\t0\t%USERPROFILE%/AppData/Local/Microsoft/WindowsApps;\nTEMP\t1\t%SystemRoot%/TEMP",
            Sql(Db, "SELECT Name, SystemVariable, REPLACE(VariableValue, '\\\\', '/') FROM tblEnvironment WHERE AssetID = 150 ORDER BY Name"));
        Assert.Equal("C:/pagefile.sys\t2026-11-01\t4096\t8192\t1", Sql(Db, "SELECT REPLACE(Caption, '\\\\', '/'), DATE(InstallDate), InitialSize, MaximumSize, `System` FROM tblPageFile WHERE AssetID = 150"));
        // an array property is kept joined with commas
        Assert.Equal("Lab Laser (2nd floor)\tCopies,Color,Duplex\t0\t1\tLabLaser", Sql(Db, "SELECT Caption, Capabilitydescriptions, `Local`, Network, Sharename FROM tblPrinters WHERE AssetID = 150"));
        Assert.Equal("HID-compliant mouse\t3\t2", Sql(Db, "SELECT Caption, NumberOfButtons, Handedness FROM tblPointingDevice WHERE AssetID = 150"));
        Assert.Equal("Generic USB xHCI Host Controller\t16", Sql(Db, "SELECT Manufacturer, ProtocolSupported FROM tblUSBController WHERE AssetID = 150"));
        Assert.Equal("3\tLab Chassis Co\tENC-0004\tLAB-TAG-4", Sql(Db, "SELECT ChassisTypes, Manufacturer, SerialNumber, SMBIOSAssetTag FROM tblSystemEnclosure WHERE AssetID = 150"));
        var ids = Sql(Db, "SELECT GROUP_CONCAT(ProcessID ORDER BY Caption) FROM tblProcesses WHERE Caption <> 'labtool.exe'");

        // the computer again with labtool.exe ended: its row goes, the others stay as they were
        var folder = Directory.CreateTempSubdirectory("wmisect").FullName;
        var computer = JsonNode.Parse(File.ReadAllText(Path.Combine(Samples, "winlab04.json")))!;
        var processes = computer["Namespaces"]!["root\\cimv2"]!["Win32_Process"]!.AsArray();
        processes.RemoveAt(processes.Count - 1);
        File.WriteAllText(Path.Combine(folder, "winlab04.json"), computer.ToJsonString());
        Environment.SetEnvironmentVariable("MILETRA_WMI_DIR", folder);
        try { Scan(150, true); }
        finally { Environment.SetEnvironmentVariable("MILETRA_WMI_DIR", Samples); Directory.Delete(folder, true); }
        Assert.Equal("explorer.exe\nSystem Idle Process", Sql(Db, "SELECT Caption FROM tblProcesses WHERE AssetID = 150 ORDER BY Caption"));
        Assert.Equal(ids, Sql(Db, "SELECT GROUP_CONCAT(ProcessID ORDER BY Caption) FROM tblProcesses"));
        Assert.Equal("1\t1", Sql(Db, "SELECT (SELECT COUNT(*) FROM tblDesktopMonitor), (SELECT COUNT(*) FROM tblUSBController)"));
    }
}
