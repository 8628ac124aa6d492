using Microsoft.Extensions.DependencyInjection;
using PrineMex;
using PrineMex.Config;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The save at the end of the dispatch job's IP scan (IpScanner.ScanIpAddress → ProcessAsset with what the probes captured). Without a
/// licence ScanIpAddress ends at its asset-creation check before any probe, so these tests begin behind it: they hand a scanned device
/// to ProcessAsset as ScanIpAddress does after its probes, on the service's own DI wiring, with the recognition steps around it.
/// </summary>
[Collection("PrineMex in-process")] // the service's static DB and configuration: one in-process scan test at a time
public class SavePipelineTests
{
    private const string Db = "miletra_test_inprocess";
    private const string Mac1 = "00:1B:21:3A:4F:01", Mac2 = "00:1B:21:3A:4F:02";
    internal static readonly object Wiring = Wire();

    public SavePipelineTests() { Assert.NotNull(Wiring); Use(Db); }

    /// <summary>Points the service's static database and configuration at a test class's own database again: the in-process
    /// classes run one after another in one process, and each one's wiring pointed them at its own.</summary>
    internal static void Use(string db)
    {
        PrineMex.DL.Infrastructure.DB.Instance.ConnectionString =
            PrineMex.DL.Infrastructure.DB.EnrichConnectionString($"Data Source=127.0.0.1,3306;Initial Catalog={db};User ID=miletra;Password=miletra");
        // the savers that open their own connection (EchoManager) take the configuration's
        ServiceStart.ScanConfig.ConnectionString = PrineMex.DL.Infrastructure.DB.Instance.ConnectionString;
        // the configuration caches reload only what tsysupdate says changed since they last read it
        var stamps = Sql(db, $"SELECT GROUP_CONCAT(CONCAT('`', COLUMN_NAME, '` = NOW() + INTERVAL {++Switches} SECOND')) FROM information_schema.COLUMNS " +
                             "WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = 'tsysupdate' AND DATA_TYPE = 'datetime'");
        Sql(db, $"UPDATE tsysupdate SET {stamps}");
        ServiceStart.ScanConfig.Refresh(PrineMex.DL.Infrastructure.DB.Instance, DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>());
    }

    /// <summary>A test class's own database, made as the start makes one, with this server registered, on the service's wiring.</summary>
    internal static object WireOwn(string db)
    {
        Assert.NotNull(Wiring);
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "db", "create.sh"))) root = Path.GetDirectoryName(root)!;
        Sql("mysql", $"DROP DATABASE IF EXISTS {db}");
        using (var p = System.Diagnostics.Process.Start("bash", [Path.Combine(root, "db", "create.sh"), db])) p.WaitForExit();
        Sql(db, $"INSERT INTO tsysASServers (ServerName) VALUES ('{ThisServer}')");
        // the database time the start hands the savers
        PrineMex.Utilities.DateSources.DateTimeServiceHelper.SetInstance(DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>());
        return Wiring;
    }

    private static object Wire()
    {
        var connectionString = $"Data Source=127.0.0.1,3306;Initial Catalog={Db};User ID=miletra;Password=miletra";
        var config = Path.Combine(Path.GetTempPath(), $"prinemex-save-{Guid.NewGuid():N}.config");
        File.WriteAllText(config, $"<?xml version=\"1.0\"?><configuration><connectionStrings><add name=\"miletra\" connectionString=\"{connectionString}\" /></connectionStrings></configuration>");
        AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", config);
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "db", "create.sh"))) root = Path.GetDirectoryName(root)!;
        using (var p = System.Diagnostics.Process.Start("bash", [Path.Combine(root, "db", "create.sh"), Db])) p.WaitForExit();
        // this server, as the service's start registers it
        Sql(Db, $"INSERT INTO tsysASServers (ServerName) VALUES ('{ThisServer}')");
        var services = new ServiceCollection();
        DiContainer.Initialize(services);
        DiContainer.SetServiceProvider(services.BuildServiceProvider());
        ServiceStart.ScanConfig = DiContainer.GetInstance<ScanConfiguration>();
        PrineMex.DL.Infrastructure.DB.Instance.ConnectionString = PrineMex.DL.Infrastructure.DB.EnrichConnectionString(connectionString);
        // the licence cache the start builds (it finds no licence: the checks stay in force)
        ServiceStart.ScanConfig.LicenseCache = ServiceStart.ScanConfig.BuildLicenseCache();
        ServiceStart.ScanConfig.Refresh(PrineMex.DL.Infrastructure.DB.Instance, DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>());
        return ServiceStart.ScanConfig;
    }

    /// <summary>A device the IP scan found at the address with these MAC addresses (the first is its own), saved as ScanIpAddress saves it.</summary>
    private static ScanningAsset Save(string ip, AssetTypes type, params string[] macs)
    {
        Assert.NotNull(Wiring);
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.IpAddress = ip;
        asset.AssetUnique = ip + "\\1";
        asset.AssetType = type;
        asset.ScannedBy = ScannedBy.IpScan;
        foreach (var mac in macs) asset.MacAddresses.Add(mac);
        asset.Mac = macs.FirstOrDefault() ?? "";
        var sources = new Dictionary<AssetField, AssetChangeSource>();
        var captured = new Miletra.PassiveScanning.Domain.FingerPrintCollection();
        captured.AddOrUpdate(Miletra.PassiveScanning.Domain.CaptureProtocol.NetbiosData, "{\"Name\":\"DEV50\"}");
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        // ScanIpAddress's end for a device that is no Windows computer: recognition's fields, the save, the device's fingerprint
        PrineMex.IpScanning.Protocols.RecognitionSender.ReplaceFieldsFromRecognition(asset, sources);
        IpScanner.ProcessAsset(asset, connection, DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>(), false, false, sources, captured);
        PrineMex.IpScanning.Protocols.RecognitionSender.SendToRecognition(asset);
        return asset;
    }

    [Fact]
    public void Recognition_of_a_scanned_device_gives_it_its_type_model_and_os_and_the_device_a_fingerprint()
    {
        Assert.NotNull(Wiring);
        Sql(Db, "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, AssetType, Mac) VALUES (70, '192.0.2.70\\\\1', 'dev70', '192.0.2.70', 0, '00:1B:21:3A:4F:70');" +
                "INSERT INTO tblAssetCustom (AssetID) VALUES (70);" +
                $"INSERT INTO tblDeviceRecognition (MacAddress, Type, Brand, Model, Serial, OsName, OsVersion) VALUES ('00:1B:21:3A:4F:70', {(int)AssetTypes.Printer}, 'Labprint', 'LP-200', 'LP2-0042', 'Linux', '5.10')");
        var asset = Save("192.0.2.70", AssetTypes.Unknown, "00:1B:21:3A:4F:70");

        Assert.Equal(AssetTypes.Printer, asset.AssetType);
        Assert.Equal($"{(int)AssetTypes.Printer}\tLinux\t5.10", Sql(Db, "SELECT AssetType, OScode, Version FROM tblAssets WHERE AssetID = 70"));
        Assert.Equal("Labprint\tLP-200\tLP2-0042", Sql(Db, "SELECT Manufacturer, Model, Serialnumber FROM tblAssetCustom WHERE AssetID = 70"));
        Assert.Equal("Linux 5.10", Sql(Db, "SELECT OSRelease FROM tblLinuxSystem WHERE AssetID = 70"));
        Assert.Equal("70\t192.0.2.70", Sql(Db, "SELECT AssetId, IPAddress FROM tblDeviceFingerPrint WHERE MacAddress = '00:1B:21:3A:4F:70'"));
    }

    [Fact]
    public void Recognition_keeps_a_locked_model_a_type_the_scan_placed_and_an_os_it_cannot_map()
    {
        Assert.NotNull(Wiring);
        Sql(Db, "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, AssetType, Mac) VALUES (71, '192.0.2.71\\\\1', 'sw71', '192.0.2.71', 0, '00:1B:21:3A:4F:71');" +
                "INSERT INTO tblAssetCustom (AssetID, Model, ModelLock) VALUES (71, 'Own model', 1);" +
                $"INSERT INTO tblDeviceRecognition (MacAddress, Type, Brand, Model, OsName) VALUES ('00:1B:21:3A:4F:71', {(int)AssetTypes.Printer}, 'Labprint', 'LP-200', 'Plan 9')");
        var asset = Save("192.0.2.71", AssetTypes.Switch, "00:1B:21:3A:4F:71");

        // a switch is a device: recognition's manufacturer replaces the scan's, the locked model stays; the type is the scan's
        Assert.Equal(AssetTypes.Switch, asset.AssetType);
        Assert.Equal("Labprint\tOwn model", Sql(Db, "SELECT Manufacturer, Model FROM tblAssetCustom WHERE AssetID = 71"));
        Assert.Equal("NULL", Sql(Db, "SELECT OScode FROM tblAssets WHERE AssetID = 71"));
    }

    [Fact]
    public void An_ip_scan_saves_the_devices_mac_rows_with_its_scan_type_and_marks_the_mac_on_the_other_asset_that_holds_it()
    {
        Assert.NotNull(Wiring);
        Sql(Db, "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, AssetType) VALUES (50, '192.0.2.50\\\\1', 'dev50', '192.0.2.50', 6), (51, 'other51', 'other51', '192.0.2.51', 6);" +
                $"INSERT INTO tblAssetMacAddress (AssetID, Mac, FoundByLastScanTypeBitmask) VALUES (51, '{Mac2}', {(int)ScannedBy.Windows})");
        var asset = Save("192.0.2.50", AssetTypes.Printer, Mac1, Mac2);

        Assert.Equal("50", asset.AssetID);
        Assert.Equal($"{Mac1}", Sql(Db, "SELECT Mac FROM tblAssets WHERE AssetID = 50"));
        // both MACs saved for the asset, found by this scan (IP scan and software detection bits); the Windows asset's row of the second
        // MAC gets the same bits beside its own
        const int found = (int)(ScannedBy.IpScan | ScannedBy.SoftwareDetectionScan);
        Assert.Equal($"50\t{Mac1}\t{found}\n50\t{Mac2}\t{found}\n51\t{Mac2}\t{found | (int)ScannedBy.Windows}", Sql(Db, "SELECT AssetID, Mac, FoundByLastScanTypeBitmask FROM tblAssetMacAddress WHERE AssetID IN (50, 51) ORDER BY AssetID, Mac"));
        // what the scan captured, for the device's fingerprint (its own MAC)
        Assert.Equal($"{Mac1}\t{(int)Miletra.PassiveScanning.Domain.CaptureProtocol.NetbiosData}\t{{\"Name\":\"DEV50\"}}", Sql(Db, "SELECT MacAddress, Protocol, Data FROM tblDeviceFingerPrintData WHERE MacAddress = '00:1B:21:3A:4F:01'"));
    }

    [Fact]
    public void A_device_still_of_unknown_type_keeps_the_mac_of_its_windows_adapter_with_its_ip_as_its_own()
    {
        Assert.NotNull(Wiring);
        Sql(Db, "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, AssetType) VALUES (60, '192.0.2.60\\\\1', 'dev60', '192.0.2.60', 0);" +
                "INSERT INTO tblNetwork (AssetID, `Index`, IPAddress, MACaddress) VALUES (60, 1, '10.0.0.5', '00:1B:21:3A:4F:61'), (60, 2, '192.0.2.60,fe80::1', '00:1B:21:3A:4F:62')");
        Save("192.0.2.60", AssetTypes.Unknown, "00:1B:21:3A:4F:61", "00:1B:21:3A:4F:62");

        // the scan names the first MAC as the device's own; the adapter with the asset's IP gives the other one
        Assert.Equal("00:1B:21:3A:4F:62", Sql(Db, "SELECT Mac FROM tblAssets WHERE AssetID = 60"));
        Assert.Equal("2", Sql(Db, "SELECT COUNT(*) FROM tblAssetMacAddress WHERE AssetID = 60"));
    }
}
