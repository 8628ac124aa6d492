using System.Reflection;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The upgrade's recognition prefill (PrefillRecognition): the fingerprints of the assets and of the asset radar's devices that the
/// recognition does not know yet. It runs only where the licence allows recognition (Execute's check): without a licence these tests
/// begin behind that check, with the steps it runs, on the service's own wiring.
/// </summary>
[Collection("PrineMex in-process")] // the service's static DB and configuration: one in-process scan test at a time
public class PrefillRecognitionTests
{
    private const string Db = "miletra_svc1h_prefill";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    public PrefillRecognitionTests() { Assert.NotNull(Wiring); ServiceStart.ScanConfig.ThisServer = ThisServer; SavePipelineTests.Use(Db); }

    /// <summary>What Execute runs once the licence allows: recognition enabled on this server when none has it, then the prefill.</summary>
    private static void Prefill()
    {
        foreach (var step in new[] { "EnableAtLeastOneServerOnUpgrade", "PrefillRecognitionData" })
            typeof(PrineMex.UpgradeActions.PrefillRecognition).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes)!
                .Invoke(DiContainer.GetInstance<PrineMex.IBL.Recognition.IPrefillRecognition>(), []);
    }

    [Fact]
    public void The_prefill_adds_a_fingerprint_for_each_asset_and_radar_device_whose_mac_is_not_known_yet()
    {
        Sql(Db, "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, Mac) VALUES " +
                "(21, 'pre21', 'pre21', '192.0.2.21', '02:00:00:00:21:01'), (22, 'pre22', 'pre22', '192.0.2.22', NULL);" +
                "INSERT INTO tblDeviceFingerPrint (MacAddress, AssetId, AssetName) VALUES ('02:00:00:00:31:02', NULL, 'known');" +
                "INSERT INTO tblAssetRadarDevice (MacAddress, Ipv4Address, Ipv6Address, LastSeen, Scanserver) VALUES " +
                "('02:00:00:00:31:01', NULL, 'fe80::1', '2026-12-01 10:00:00', 'scan1'), ('02:00:00:00:31:02', '192.0.2.32', NULL, NULL, 'scan1'), " +
                "('02:00:00:00:21:01', '192.0.2.21', NULL, NULL, 'scan1'), (NULL, '192.0.2.34', NULL, NULL, 'scan1'), " +
                "('02:00:00:00:31:05', '192.0.2.35', 'fe80::5', NULL, 'scan1')");

        Prefill();
        // the asset's fingerprint comes first, so its radar sighting adds none; a device without a MAC address has none
        Assert.Equal("02:00:00:00:21:01\t21\tpre21\t192.0.2.21\tNULL\n02:00:00:00:31:01\tNULL\tNULL\tfe80::1\t2026-12-01 10:00:00\n" +
                     "02:00:00:00:31:02\tNULL\tknown\tNULL\tNULL\n02:00:00:00:31:05\tNULL\tNULL\t192.0.2.35\tNULL",
            Sql(Db, "SELECT MacAddress, AssetId, AssetName, IPAddress, Lastseen FROM tblDeviceFingerPrint ORDER BY MacAddress"));
        // a second run finds nothing left to add
        Prefill();
        Assert.Equal("4", Sql(Db, "SELECT COUNT(*) FROM tblDeviceFingerPrint"));
    }
}
