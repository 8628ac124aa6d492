using PrineMex;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Mac;
using PrineMex.Domain.Scanning;
using PrineMex.Domain.Softwares;
using PrineMex.Utilities.BaseClasses;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The save of a Mac scan's applications (IpScanner.ProcessAsset → MacRepository.SaveMacInfo → MacApplicationRepository,
/// SoftwareUniRepository) into tblMacApplications and tblSoftwareUni. Without a licence a new asset is never created, so the
/// scans go to a Mac an earlier scan stored, handed to ProcessAsset as the agent queue and the dispatch job do, on the
/// service's own wiring.
/// </summary>
[Collection("PrineMex in-process")]
public class MacScanSaveTests
{
    private const string Db = "miletra_svc3b_test";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    public MacScanSaveTests() { Assert.NotNull(Wiring); SavePipelineTests.Use(Db); }

    // as LinuxSshScanTests: the service's wiring on a database of this class

    private static MacApplication App(string name, string path, string version, string description = null) =>
        new() { SoftwareUni = new SoftwareUni { SoftwareName = name, SoftwarePublisher = "Vendor of " + name }, Path = path, Version = version, Description = description };

    /// <summary>The Mac stored as asset <paramref name="assetId"/> scanned again with these applications.</summary>
    private static void SaveScan(int assetId, params MacApplication[] applications)
    {
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.IpAddress = "127.0.0.2";
        asset.AssetUnique = "mac-asset-" + assetId;
        asset.AssetType = AssetTypes.AppleMac;
        asset.ScannedBy = ScannedBy.IpScan;
        asset.MacScanResult = new MacScanResult { MacApplicationList = [.. applications], MacHwOverview = new MacHwOverview() };
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        IpScanner.ProcessAsset(asset, connection, DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>(), false, false,
            new Dictionary<AssetField, AssetChangeSource>(), new Miletra.PassiveScanning.Domain.FingerPrintCollection());
        Assert.Equal(assetId.ToString(), asset.AssetID);
    }

    private static void StoredMac(int assetId) =>
        Sql(Db, $"DELETE FROM tblAssets WHERE AssetID = {assetId}; INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, AssetType) VALUES ({assetId}, 'mac-asset-{assetId}', 'mac', '127.0.0.2', {(int)AssetTypes.AppleMac})");

    private static string Apps(int assetId) => Sql(Db,
        $"SELECT a.Name, a.Path, a.Version, IFNULL(a.Description, '-'), u.OSType, u.SoftwarePublisher FROM tblMacApplications a JOIN tblSoftwareUni u ON u.SoftID = a.SoftwareUniID WHERE a.AssetID = {assetId} ORDER BY a.Name");

    [Fact]
    public void A_mac_scan_saves_its_applications_as_mac_software_once_each()
    {
        StoredMac(80);
        SaveScan(80, App("Safari", "/Applications/Safari.app", "17.1"), App("zoom.us", "/Applications/zoom.us.app", "5.16"),
            App("SAFARI", "/applications/safari.app", "17.0"));

        Assert.Equal("Safari\t/Applications/Safari.app\t17.1\t-\t2\tVendor of Safari\nzoom.us\t/Applications/zoom.us.app\t5.16\t-\t2\tVendor of zoom.us", Apps(80));
    }

    [Fact]
    public void A_later_scan_updates_kept_applications_drops_missing_ones_and_names_no_other_os_software()
    {
        // a Linux package and a Windows program of the same name stay theirs: the Mac application gets Mac software
        Sql(Db, "INSERT INTO tblSoftwareUni (softwareName, SoftwarePublisher, OSType) VALUES ('Firefox', 'linux', 0), ('Firefox', 'windows', 1)");
        StoredMac(81);
        SaveScan(81, App("Firefox", "/Applications/Firefox.app", "120", "Web browser"), App("Notes", "/System/Applications/Notes.app", "4.9"));
        // the next scan: Firefox newer (and without description: the stored one stays), Notes gone, an application without a name skipped
        SaveScan(81, App("Firefox", "/Applications/Firefox.app", "121"), App(" ", "/Applications/Nameless.app", "1"));

        Assert.Equal("Firefox\t/Applications/Firefox.app\t121\tWeb browser\t2\tVendor of Firefox", Apps(81));
        Assert.Equal("1", Sql(Db, "SELECT COUNT(*) FROM tblSoftwareUni WHERE softwareName = 'Firefox' AND OSType = 2"));
    }
}
