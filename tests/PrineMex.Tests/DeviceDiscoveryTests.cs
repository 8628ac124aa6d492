using System.Configuration;
using PrineMex;
using PrineMex.Jobs;
using PrineMex.Utilities.BaseClasses;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The device discovery job (DeviceDiscoveryProcessingJob, every minute behind the feature toggle ConnectedDeviceDiscovery) on the
/// ARP entries the IP scan's SNMP save of a switch queues (IpScanner.SaveSnmpInfo → QueueEntries). That save follows the IP scan's
/// asset-creation licence check (ScanIpAddress ends there without a licence) and the job applies none of its own, so these tests
/// begin behind it: they queue the entries as the save does and run the job the start adds, on the service's own DI wiring.
/// </summary>
[Collection("PrineMex in-process")] // the service's static DB and configuration: one in-process scan test at a time
public class DeviceDiscoveryTests
{
    public DeviceDiscoveryTests() { Assert.NotNull(Wiring); ServiceStart.ScanConfig.ThisServer = ThisServer; SavePipelineTests.Use(Db); }

    private const string Db = "miletra_ddisc_test";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    /// <summary>The toggle as the program's appSettings set it (the configuration file is read once per process: it goes into the one in use).</summary>
    private static void Toggle(bool on)
    {
        var inUse = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        inUse.AppSettings.Settings.Remove("FeatureToggle.ConnectedDeviceDiscovery");
        if (on) inUse.AppSettings.Settings.Add("FeatureToggle.ConnectedDeviceDiscovery", "1");
        inUse.Save();
        ConfigurationManager.RefreshSection("appSettings");
    }

    private static void Discover(params (string? Mac, string? Ip)[] entries)
    {
        DeviceDiscoveryProcessingJob.QueueEntries(entries.Select(e => new ArpTableEntry { MacAddress = e.Mac, IpAddress = e.Ip, InterfaceIndex = 1 }).ToList());
        Toggle(true);
        try { DiContainer.GetInstance<DeviceDiscoveryProcessingJob>().Execute(new()); }
        finally { Toggle(false); }
    }

    [Fact]
    public void An_unknown_mac_becomes_an_asset_queued_for_recognition_and_a_known_one_moves_its_asset_to_the_new_ip()
    {
        DeviceDiscoveryProcessingJob.ResetState();
        Sql(Db, "DELETE FROM tblAssets; DELETE FROM tblAssetCustom; DELETE FROM tblAssetMacAddress; DELETE FROM tsysRecognitionQueue;" +
                "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, Assettype, Mac) VALUES (10, '00:1B:21:3A:4F:B2', 'known', '192.0.2.20', 0, '00:1B:21:3A:4F:B2');" +
                "INSERT INTO tblAssetCustom (AssetID, State) VALUES (10, 1); INSERT INTO tblAssetMacAddress (AssetID, Mac) VALUES (10, '00:1B:21:3A:4F:B2')");

        // with the toggle off the job leaves the queue as it is
        DeviceDiscoveryProcessingJob.QueueEntries([new ArpTableEntry { MacAddress = "00:1B:21:3A:4F:A1", IpAddress = "192.0.2.41" }]);
        DiContainer.GetInstance<DeviceDiscoveryProcessingJob>().Execute(new());
        Assert.Equal("1", Sql(Db, "SELECT COUNT(*) FROM tblAssets"));

        // the one without an IP address is dropped when queued
        Discover(("00:1B:21:3A:4F:B2", "192.0.2.42"), ("00:1B:21:3A:4F:C3", null));

        var id = Sql(Db, "SELECT AssetID FROM tblAssets WHERE AssetID <> 10");
        Assert.Equal($"10\t00:1B:21:3A:4F:B2\tknown\t192.0.2.42\t0\tNULL\n{id}\t00:1B:21:3A:4F:A1\t192.0.2.41\t192.0.2.41\t0\t{(int)PrineMex.Domain.Enums.ScannedBy.DeviceDiscovery}",
            Sql(Db, "SELECT AssetID, AssetUnique, AssetName, IPAddress, Assettype, ScannedBy FROM tblAssets ORDER BY AssetID"));
        Assert.Equal($"{ThisServer}\t1", Sql(Db, $"SELECT Scanserver, Firstseen IS NOT NULL FROM tblAssets WHERE AssetID = {id}"));
        // both get the vendor of their MAC (the IEEE registry's for 00:1B:21), active
        Assert.Equal($"10\tIntel Corporate\t1\n{id}\tIntel Corporate\t1", Sql(Db, "SELECT AssetID, Manufacturer, State FROM tblAssetCustom ORDER BY AssetID"));
        Assert.Equal($"10\t00:1B:21:3A:4F:B2\t0\n{id}\t00:1B:21:3A:4F:A1\t{(int)PrineMex.Domain.Enums.ScannedBy.DeviceDiscovery}",
            Sql(Db, "SELECT AssetID, Mac, FoundByLastScanTypeBitmask FROM tblAssetMacAddress ORDER BY AssetID"));
        Assert.Equal($"{id}\t1", Sql(Db, "SELECT AssetID, Queued IS NOT NULL FROM tsysRecognitionQueue"));
    }

    [Fact]
    public void A_mac_in_an_assets_mac_rows_moves_that_asset_a_mac_less_asset_at_the_ip_takes_the_mac_unless_its_unique_is_taken_and_non_active_assets_and_svis_stay()
    {
        DeviceDiscoveryProcessingJob.ResetState();
        Sql(Db, "DELETE FROM tblAssets; DELETE FROM tblAssetCustom; DELETE FROM tblAssetMacAddress; DELETE FROM tsysRecognitionQueue;" +
                // a computer with a second adapter; two devices the IP scan saved without a MAC; a guest keyed by a MAC it does not hold;
                // a non-active device; a switch with its virtual interface's MAC
                "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, Assettype, Mac, Lastseen) VALUES (20, 'LAB\\\\pc20\\\\1', 'pc20', '192.0.2.60', -1, '00:1B:21:3A:4F:20', NOW())," +
                "(21, '192.0.2.61\\\\1', 'dev21', '192.0.2.61', 0, NULL, NOW()), (22, '192.0.2.62\\\\1', 'dev22', '192.0.2.62', 0, NULL, NOW()), (23, '00:1B:21:3A:4F:22', 'guest', NULL, 0, NULL, NULL)," +
                "(24, '00:1B:21:3A:4F:24', 'old', '192.0.2.64', 0, '00:1B:21:3A:4F:24', NULL), (25, '192.0.2.1\\\\1', 'sw25', '192.0.2.1', 2, '00:1B:21:3A:4F:25', NULL);" +
                "INSERT INTO tblAssetCustom (AssetID, State) VALUES (20, 1), (21, 1), (22, 1), (23, 1), (24, 2), (25, 1);" +
                "INSERT INTO tblAssetMacAddress (AssetID, Mac, IsSvi) VALUES (20, '00:1B:21:3A:4F:20', 0), (20, '00:1B:21:3A:4F:2F', 0), (25, '00:1B:21:3A:4F:25', 0), (25, '00:1B:21:3A:4F:26', 1)");

        Discover(("00:1B:21:3A:4F:2F", "192.0.2.65"), ("00:1B:21:3A:4F:21", "192.0.2.61"), ("00:1B:21:3A:4F:22", "192.0.2.62"),
            ("00:1B:21:3A:4F:24", "192.0.2.74"), ("00:1B:21:3A:4F:26", "192.0.2.76"));

        // no asset is made of any of them
        Assert.Equal("6", Sql(Db, "SELECT COUNT(*) FROM tblAssets"));
        Assert.Equal("192.0.2.64\t192.0.2.1", Sql(Db, "SELECT (SELECT IPAddress FROM tblAssets WHERE AssetID = 24), (SELECT IPAddress FROM tblAssets WHERE AssetID = 25)"));
        // (the mysql client shows a backslash as two)
        Assert.Equal("20\tLAB\\\\pc20\\\\1\t00:1B:21:3A:4F:20\t192.0.2.65\n21\t00:1B:21:3A:4F:21\t00:1B:21:3A:4F:21\t192.0.2.61\n22\t192.0.2.62\\\\1\tNULL\t192.0.2.62",
            Sql(Db, "SELECT AssetID, AssetUnique, Mac, IPAddress FROM tblAssets WHERE AssetID < 23 ORDER BY AssetID"));
        Assert.Equal("21\t00:1B:21:3A:4F:21\t" + (int)PrineMex.Domain.Enums.ScannedBy.DeviceDiscovery, Sql(Db, "SELECT AssetID, Mac, FoundByLastScanTypeBitmask FROM tblAssetMacAddress WHERE AssetID NOT IN (20, 25)"));
        Assert.Equal("0", Sql(Db, "SELECT COUNT(*) FROM tsysRecognitionQueue"));
    }
}
