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
/// The Windows scan's other sections (shares and their permissions, boot configuration, volumes, BitLocker volumes, TPM, WinSAT through
/// ComputerScanner.ScanWmi; USB devices, the IE ActiveX/extension/bar/BHO and mapped drive registry sections and the monitors' EDID before
/// it, in ScanSystemAndRebootIfRequested's order) on the WMI stand-in's computer stubs/System.Management/samples/winlab06.json (127.0.0.6).
/// As WindowsDeviceSectionsTests, the scan begins behind ScanOneComputer's licence check, for a computer that is an asset already.
/// </summary>
[Collection("PrineMex in-process")]
public class WindowsOtherSectionsTests
{
    private const string Db = "miletra_wtb_sections";
    private static string Samples = "";
    private static readonly object Wiring = Wire();
    // an asset's rows in the sections' tables, one line each: table, own key, what the section matches the row on (and a value the rescan changes)
    private static string Rows(int assetId) => Sql(Db, string.Join(" UNION ALL ", new[]
    {
        "'shares', s.ShareID, u.Name FROM tblShares s JOIN tblSharesUni u ON u.ShareUniqueID = s.ShareUniqueID WHERE",
        "'permissions', p.SharePermissionID, REPLACE(p.Trustee, '\\\\', '/') FROM tblSharePermissions p JOIN tblShares s ON s.ShareID = p.ShareID WHERE",
        "'volumes', VolumeID, CONCAT(Label, ' ', FreeSpace) FROM tblVolume WHERE", "'bitlocker', EncryptableVolumeID, DriveLetter FROM tblEncryptableVolume WHERE",
        "'usb', USBDeviceID, Name FROM tblUSBDevices WHERE", "'activex', IEActiveXID, CONCAT(LEFT(Control, 9), ' ', Codebase) FROM tblIEActiveX WHERE",
        "'ext', IEExtensionID, Buttontext FROM tblIEExtensions WHERE", "'bars', IEBarID, LEFT(Control, 9) FROM tblIEBars WHERE", "'bho', IEBHOID, LEFT(Control, 9) FROM tblIEBHO WHERE",
        "'drives', MappedDriveID, CONCAT(Driveletter, ' ', REPLACE(RemotePath, '\\\\', '/')) FROM tblmappeddrives WHERE", "'monitors', MonitorID, MonitorModel FROM tblMonitor WHERE"
    }.Select(q => $"SELECT {q} AssetID = {assetId}")) + " ORDER BY 1, 3");

    public WindowsOtherSectionsTests() { Assert.NotNull(Wiring); Use(); }

    /// <summary>This class's database for the service's static DB and configuration (as WindowsDeviceSectionsTests.Use).</summary>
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
        var config = Path.Combine(Path.GetTempPath(), $"prinemex-wtb-{Guid.NewGuid():N}.config");
        File.WriteAllText(config, $"<?xml version=\"1.0\"?><configuration><connectionStrings><add name=\"miletra\" connectionString=\"{connectionString}\" /></connectionStrings></configuration>");
        AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", config);
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "db", "create.sh"))) root = Path.GetDirectoryName(root)!;
        Samples = Path.Combine(root, "stubs", "System.Management", "samples");
        Environment.SetEnvironmentVariable("MILETRA_WMI_DIR", Samples);
        Sql("mysql", $"DROP DATABASE IF EXISTS {Db}");
        using (var p = System.Diagnostics.Process.Start("bash", [Path.Combine(root, "db", "create.sh"), Db])) p.WaitForExit();
        Sql(Db, "INSERT INTO tsysCredentials (CredID, Credname, Credtype, Username, Password) VALUES (2, 'lab admin', 1, 'labadmin', 'Lab-Pass1');" +
                "INSERT INTO tsysUniqueIpCredentials (IpAddress, CredID, Priority) VALUES ('127.0.0.6', 2, 0);" +
                $"INSERT INTO tsysASServers (ServerName) VALUES ('{ThisServer}');" +
                "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, Assettype, IPAddress) VALUES (160, 'WORKGROUP\\\\WINLAB06\\\\', 'WINLAB06', -1, '127.0.0.6'), " +
                "(161, 'WORKGROUP\\\\WINLAB06\\\\2', 'WINLAB06', -1, '127.0.0.6')");
        var services = new ServiceCollection();
        DiContainer.Initialize(services);
        DiContainer.SetServiceProvider(services.BuildServiceProvider());
        ServiceStart.ScanConfig = DiContainer.GetInstance<ScanConfiguration>();
        ServiceStart.ScanConfig.ThisServer = ThisServer;
        ServiceStart.ScanConfig.LicenseCache = ServiceStart.ScanConfig.BuildLicenseCache();
        PrineMex.DL.Infrastructure.DB.Instance.ConnectionString = PrineMex.DL.Infrastructure.DB.EnrichConnectionString(connectionString);
        // the start's seeding of the scan sections; the boot configuration is off until switched on, as an administrator does
        Use();   // the configuration's caches read this database (the seeding below adds the rows they lack)
        using (var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection()) DiContainer.GetInstance<IAssetCleanup>().ClearStaleData(connection);
        Sql(Db, "UPDATE TsysWaittime SET Mode = (SELECT m FROM (SELECT Mode m FROM TsysWaittime WHERE CFGname = 'SOUND') s) WHERE CFGname = 'BOOTCONFIG'");
        PrineMex.Utilities.DateSources.DateTimeServiceHelper.SetInstance(DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>());
        return ServiceStart.ScanConfig;
    }

    /// <summary>The computer's WMI check, the registry, USB and monitor steps, then ScanWmi, stored as the given asset.</summary>
    private static void Scan(int assetId, bool rescan)
    {
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.AssetID = assetId.ToString();
        asset.AssetName = "WINLAB06";
        asset.IpAddress = asset.OldIpAddress = "127.0.0.6";
        asset.ScanMethod = ScanMethod.ByAssetID;
        asset.LoggedOn = DateTime.Now;
        asset.ForceFullRescan = rescan;
        // the logged-on user and the profile SID LoadLoggedOnUserSid finds for it (the stand-in does not bind Win32_SID by path)
        (asset.UserDomain, asset.UserName, asset.LoggedOnUserSID) = ("WINLAB06", "labuser", "S-1-5-21-1006-2001-3001-1001");
        asset.TblWaitTime = ServiceStart.ScanConfig.TsysWaitTime.GetData().ToDictionary(p => p.ItemName, p => p, StringComparer.OrdinalIgnoreCase);
        asset.Credentials.AddAll(ServiceStart.ScanConfig.CredentialManager.GetAllCredentialsForAsset(asset, asset.OldIpAddress, false));
        asset.WmiInfo.Options = new System.Management.ConnectionOptions { Timeout = PrineMex.Interfaces.ScanUtils.GetWmiConnectTimeoutFromSettingsOrDefaultTo1Minute() };
        var scanner = (ComputerScanner)DiContainer.GetInstance<PrineMex.Interfaces.IComputerScanning>();
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        object Step(string name, params object[] args) => typeof(ComputerScanner).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(scanner, [asset, .. args]);
        Assert.True((bool)Step("CheckWmiAccess", connection, false)!);
        foreach (var step in new[] { "ScanUsbDevices", "ScanIeActiveX", "ScanIeExtensions", "ScanIeBars", "ScanIeBhos", "ScanMonitorAndSerialNumber", "ScanMappedDrives", "ScanWmi" })
        {
            PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
            Step(step, connection);
        }
    }

    [Fact]
    public void The_scan_saves_the_other_sections_rows()
    {
        Sql(Db, "DELETE FROM tblerrors");
        Scan(160, false);
        Assert.Equal("ADMIN$\tC:/Windows\t2147483651\nLabData\tD:/LabData\t0",
            Sql(Db, "SELECT u.Name, REPLACE(u.Path, '\\\\', '/'), u.Type FROM tblShares s JOIN tblSharesUni u ON u.ShareUniqueID = s.ShareUniqueID WHERE s.AssetID = 160 ORDER BY u.Name"));
        // the access mask's read (bit 0), write (bit 1) and full (bit 18) bits; the ACE type kept as the deny flag
        Assert.Equal("LabData\t/Everyone\t1\t0\t0\t0\nLabData\tWINLAB06/guest\t1\t1\t1\t1\nLabData\tWINLAB06/labadmin\t1\t1\t1\t0",
            Sql(Db, "SELECT u.Name, REPLACE(p.Trustee, '\\\\', '/'), p.ReadAccess, p.WriteAccess, p.FullAccess, p.DenyAccess FROM tblSharePermissions p JOIN tblShares s ON s.ShareID = p.ShareID " +
                    "JOIN tblSharesUni u ON u.ShareUniqueID = s.ShareUniqueID WHERE s.AssetID = 160 ORDER BY 2"));
        Assert.Equal("C:/Windows\t/Device/Harddisk0/Partition1", Sql(Db, "SELECT REPLACE(u.BootDirectory, '\\\\', '/'), REPLACE(u.Caption, '\\\\', '/') FROM tblBootConfiguration b JOIN tblBootConfigurationUni u USING (BootConfigurationUniID) WHERE b.AssetID = 160"));
        Assert.Equal("D:\tLab data\tNTFS\t0\nNULL\tRecovery\tNTFS\t0\nC:\tSystem\tNTFS\t1", Sql(Db, "SELECT DriveLetter, Label, FileSystem, PageFilePresent FROM tblVolume WHERE AssetID = 160 ORDER BY Label"));
        Assert.Equal("C:\t1\nD:\t0", Sql(Db, "SELECT DriveLetter, ProtectionStatus FROM tblEncryptableVolume WHERE AssetID = 160 ORDER BY DriveLetter"));
        Assert.Equal("1\t1\tIFX\t2.0, 0, 1.38", Sql(Db, "SELECT IsActivated_InitialValue, IsOwned_InitialValue, ManufacturerIdTxt, SpecVersion FROM tblTpm WHERE AssetID = 160"));
        Assert.Equal("8.2\t8.1\t7.4", Sql(Db, "SELECT CPUScore, DiskScore, WinSPRLevel FROM tblWinSAT WHERE AssetID = 160"));
        // the instance part of the PnP id of the devices under a USB controller (not the monitors' or the keyboard's)
        Assert.Equal("Logitech\tUSB Receiver\t5&2A3B4C5D&0&2\nCompatible USB storage device\tUSB Mass Storage Device\t4C530001230907117433",
            Sql(Db, "SELECT Manufacturer, Name, DeviceID FROM tblUSBDevices WHERE AssetID = 160 ORDER BY Name DESC"));
        Assert.Equal("{8AD9C840-044E-11D1-B3E9-00805F499D93}\thttp://127.0.0.1/lab/jinstall.cab\tC:/Windows/Downloaded Program Files/labjava.inf\n" +
                     "{D27CDB6E-AE6D-11CF-96B8-444553540000}\thttp://127.0.0.1/lab/player.cab\tC:/Windows/Downloaded Program Files/labplayer.inf",
            Sql(Db, "SELECT Control, Codebase, REPLACE(INF, '\\\\', '/') FROM tblIEActiveX WHERE AssetID = 160 ORDER BY Control"));
        Assert.Equal("Lab Notes\tC:/Program Files/Lab/labnotes.exe\t\nLab Search\t\t&Lab Search", Sql(Db, "SELECT Buttontext, REPLACE(Exec, '\\\\', '/'), Menutext FROM tblIEExtensions WHERE AssetID = 160 ORDER BY Control"));
        Assert.Equal("2\t2", Sql(Db, "SELECT (SELECT COUNT(*) FROM tblIEBars WHERE AssetID = 160), (SELECT COUNT(*) FROM tblIEBHO WHERE AssetID = 160)"));
        Assert.Equal("Y:\tWINLAB06/labuser\t//labsrv/projects\nZ:\tWINLAB06/labuser\t//labsrv/home/labuser", Sql(Db, "SELECT Driveletter, REPLACE(Username, '\\\\', '/'), REPLACE(RemotePath, '\\\\', '/') FROM tblmappeddrives WHERE AssetID = 160 ORDER BY Driveletter"));
        // EDID: the product name descriptor, the manufacturer id, the numeric serial (a placeholder: no monitor asset is made), week and year
        Assert.Equal("LabView 24\tLAB\t513\t2024-03-11\nLabView 27\tLAB\t778\t2024-05-20",
            Sql(Db, "SELECT MonitorModel, MonitorManufacturer, SerialNumber, DATE(ManufacturedDate) FROM tblMonitor WHERE AssetID = 160 ORDER BY MonitorModel"));
        Assert.Equal("0", Sql(Db, "SELECT COUNT(*) FROM tblerrors WHERE Errortext REGEXP 'tblShare|tblBootConfig|tblmappeddrives|tblIE|tblTpm|tblEncryptableVolume|tblVolume|tblUSBDevices|tblMonitor|tblWinSAT'"));
    }

    [Fact]
    public void A_monitor_with_a_serial_descriptor_becomes_an_asset_related_to_its_computer()
    {
        // LabView 27's EDID with a serial number descriptor (0xFF) in its second slot; its asset made by an earlier scan (a new one stops at
        // the asset-creation check without a licence)
        Sql(Db, "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, Assettype) VALUES (1620, 'LAB\\\\LAB27-0042', 'LAB LAB27-0042', 208)");
        var computer = JsonNode.Parse(File.ReadAllText(Path.Combine(Samples, "winlab06.json")))!;
        var edid = computer["Registry"]!.AsObject().First(k => k.Key.Contains("LAB2701")).Value!["EDID"]!;
        var bytes = Convert.FromHexString((string)edid["binary"]!);
        new byte[] { 0, 0, 0, 0xFF, 0 }.Concat(System.Text.Encoding.ASCII.GetBytes("LAB27-0042\n  ")).ToArray().CopyTo(bytes, 72);
        edid["binary"] = Convert.ToHexString(bytes);
        var folder = Directory.CreateTempSubdirectory("wtb-monitor").FullName;
        File.WriteAllText(Path.Combine(folder, "winlab06.json"), computer.ToJsonString());
        Environment.SetEnvironmentVariable("MILETRA_WMI_DIR", folder);
        try { Scan(162, false); }
        finally { Environment.SetEnvironmentVariable("MILETRA_WMI_DIR", Samples); Directory.Delete(folder, true); }
        Assert.Equal("LabView 24\t513\nLabView 27\tLAB27-0042", Sql(Db, "SELECT MonitorModel, SerialNumber FROM tblMonitor WHERE AssetID = 162 ORDER BY MonitorModel"));
        Assert.Equal("1620\t3\tMonitor on WINLAB06", Sql(Db, "SELECT r.ChildAssetID, r.Type, a.Description FROM tblAssetRelations r JOIN tblAssets a ON a.AssetID = r.ChildAssetID WHERE r.ParentAssetID = 162"));
    }

    [Fact]
    public void A_rescan_removes_and_updates_only_the_rows_that_changed()
    {
        Scan(161, false);
        var before = Rows(161);
        // the computer again: a share, a permission, a BitLocker volume, a USB device, an extension, a bar, a BHO and a monitor gone;
        // a volume's free space, an ActiveX control's code base and a mapped drive's path changed
        var computer = JsonNode.Parse(File.ReadAllText(Path.Combine(Samples, "winlab06.json")))!;
        var cim = computer["Namespaces"]!["root\\cimv2"]!;
        cim["Win32_Share"]!.AsArray().RemoveAt(0);
        cim["Win32_LogicalShareSecuritySetting"]![0]!["Descriptor"]!["DACL"]!.AsArray().RemoveAt(1);
        cim["Win32_Volume"]![1]!["FreeSpace"] = 408000000000;
        computer["Namespaces"]!["root\\cimv2\\Security\\MicrosoftVolumeEncryption"]!["Win32_EncryptableVolume"]!.AsArray().RemoveAt(1);
        cim["Win32_USBControllerDevice"]!.AsArray().RemoveAt(1);
        cim["Win32_PnPEntity"]!.AsArray().RemoveAt(1);
        var registry = computer["Registry"]!.AsObject();
        foreach (var key in registry.Select(k => k.Key).Where(k => k.EndsWith("{789FE86F-6FC4-46A1-9849-EDE0DB0C95CA}") || k.EndsWith("{FF059E31-CC5A-4E2E-BF3B-96E929D65503}") || k.EndsWith("{AE7CD045-E861-484F-8273-0445EE161910}")).ToList())
            registry.Remove(key);
        registry.First(k => k.Key.Contains("{D27CDB6E"))!.Value!["CODEBASE"] = "http://127.0.0.1/lab/player2.cab";
        registry.First(k => k.Key.EndsWith("Network\\Y"))!.Value!["RemotePath"] = "\\\\labsrv2\\projects";
        var folder = Directory.CreateTempSubdirectory("wtb-sections").FullName;
        File.WriteAllText(Path.Combine(folder, "winlab06.json"), computer.ToJsonString());
        Environment.SetEnvironmentVariable("MILETRA_WMI_DIR", folder);
        try { Scan(161, true); }
        finally { Environment.SetEnvironmentVariable("MILETRA_WMI_DIR", Samples); Directory.Delete(folder, true); }
        string[] gone = ["\tADMIN$", "\t/Everyone", "\tUSB Mass Storage Device", "\tLab Search", "\t{FF059E31", "\t{AE7CD045", "\tLabView 27"];
        var expected = before.Split('\n').Where(l => !gone.Any(l.Contains) && !(l.StartsWith("bitlocker") && l.EndsWith("D:")))
            .Select(l => l.Replace("Lab data 409600000000", "Lab data 408000000000").Replace("player.cab", "player2.cab").Replace("//labsrv/projects", "//labsrv2/projects"));
        Assert.Equal(string.Join("\n", expected), Rows(161));
    }
}
