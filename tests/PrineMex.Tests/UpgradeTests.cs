using System.Reflection;
using PrineMex;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The SQL Server upgrade (UpgradeManager) stops on MariaDB at its schema version query, as its own catch has it; its steps past that
/// point run here on their own, as the upgrade runs them after each script of an existing installation.
/// </summary>
[Collection("PrineMex in-process")]
public class UpgradeTests
{
    public UpgradeTests() { Assert.NotNull(SavePipelineTests.Wiring); SavePipelineTests.Use(Db); }

    private const string Db = "miletra_test_inprocess";

    private static string State(string url, string urls) =>
        $"<state><url>{url}</url><height>300</height><title>news</title><daily>0</daily><urls>{urls}</urls></state>";

    [Fact]
    public void The_upgrade_takes_the_products_own_addresses_out_of_the_dashboards_web_site_widgets()
    {
        Assert.NotNull(SavePipelineTests.Wiring);
        Sql(Db, "INSERT INTO tsysTabControls (ID, TabID, ControlID) VALUES (901, 1, 6), (902, 1, 6), (903, 1, 6), (904, 1, 6), (905, 1, 6), (906, 1, 1);" +
            "INSERT INTO widgetstate (widgetid, statedata) VALUES " +
            $"(901, '{State("https://www.miletra.example/news", "https://www.miletra.example/a;https://other.example/b")}'), " +
            $"(902, '{State("https://www.miletra.example/news", "https://www.miletra.example/a")}'), " +
            $"(903, '{State("https://intranet.example/", "https://www.miletra.example/a;https://other.example/c")}'), " +
            $"(904, '{State("https://intranet.example/", "https://other.example/d")}'), " +
            "(905, 'no xml: miletra.example'), (906, 'a note on miletra.example')");
        using var conn = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        typeof(global::UpgradeManager).GetMethod("UpdateDatabaseOnExistingInstallations", BindingFlags.NonPublic | BindingFlags.Static, [typeof(System.Data.IDbConnection)])!
            .Invoke(null, [conn]);

        // the product's URLs leave the list; where the main URL was one, the first URL left takes its place, and a widget with
        // none left goes with its state; a state that is no XML, a widget without the product's URLs and other widgets stay
        Assert.Equal("901\thttps://other.example/b\t;\n903\thttps://intranet.example/\t;https://other.example/c\n904\thttps://intranet.example/\thttps://other.example/d",
            Sql(Db, "SELECT widgetid, ExtractValue(statedata, '/state/url'), ExtractValue(statedata, '/state/urls') FROM widgetstate WHERE widgetid BETWEEN 901 AND 904 ORDER BY widgetid"));
        Assert.Equal("no xml: miletra.example\na note on miletra.example", Sql(Db, "SELECT statedata FROM widgetstate WHERE widgetid > 904 ORDER BY widgetid"));
        Assert.Equal("901\n903\n904\n905\n906", Sql(Db, "SELECT ID FROM tsysTabControls WHERE ID > 900 ORDER BY ID"));
    }

    [Fact]
    public void After_script_1000_the_ot_notice_is_raised_only_without_a_cloud_link_or_a_linked_ot_hub()
    {
        Assert.NotNull(SavePipelineTests.Wiring);
        var upgrade = PrineMex.DiContainer.GetInstance<global::UpgradeManager>();
        var followUps = typeof(global::UpgradeManager).GetMethod("RunExtraUpgradeScripts", BindingFlags.NonPublic | BindingFlags.Instance)!;
        string Notices() => Sql(Db, "SELECT Title FROM tsysInstallationNotifications WHERE Title LIKE 'OT assets%' ORDER BY Title");
        using var conn = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        conn.Open();
        Sql(Db, "DELETE FROM tsysInstallationNotifications; DELETE FROM tsysCloudConfiguration; DELETE FROM tsysHubLinks;" +
                "INSERT INTO tsysInstallationNotifications (Title) VALUES ('OT assets in Miletra Cloud');" +
                $"INSERT INTO tsysHubLinks (HubId, HubName, ServerName, ApprovalStatus) VALUES (UUID(), 'waiting', '{ThisServer}', 2)");

        // the cloud-only notice goes; a hub still waiting for approval is no OT installation
        followUps.Invoke(upgrade, [new List<int> { 1000 }, false, conn]);
        Assert.Equal("OT assets", Notices());

        // with an approved OT hub link the notice is not raised again
        Sql(Db, "DELETE FROM tsysInstallationNotifications; UPDATE tsysHubLinks SET ApprovalStatus = 0");
        followUps.Invoke(upgrade, [new List<int> { 1000 }, false, conn]);
        Assert.Equal("", Notices());
        Sql(Db, "DELETE FROM tsysHubLinks");
    }

    [Fact]
    public void The_recognition_prefill_takes_the_assets_and_radar_devices_whose_mac_no_fingerprint_holds()
    {
        // the prefill (an upgrade action) runs only with a licence giving the features; it begins here at what it reads
        Assert.NotNull(SavePipelineTests.Wiring);
        Sql(Db, "DELETE FROM tblDeviceFingerPrint; DELETE FROM tblAssetRadarDevice;" +
                "INSERT INTO tblAssets (AssetID, AssetName, Mac) VALUES (801, 'new', 'AA:00:00:00:00:01'), (802, 'known by mac', 'AA:00:00:00:00:02'), " +
                "(803, 'known by asset', 'AA:00:00:00:00:03'), (804, 'no mac', '');" +
                "INSERT INTO tblDeviceFingerPrint (MacAddress, AssetId) VALUES ('AA:00:00:00:00:02', NULL), ('BB:00:00:00:00:09', 803), ('AA:00:00:00:00:05', NULL);" +
                "INSERT INTO tblAssetRadarDevice (Id, MacAddress) VALUES (1, 'AA:00:00:00:00:05'), (2, 'AA:00:00:00:00:06'), (3, NULL)");
        using var context = new PrineMex.DL.DatabaseContext();
        var assets = PrineMex.DiContainer.GetInstance<PrineMex.IBL.IAssetManager>().GetAssetsNotYetAddedToRecognition(context);
        Assert.Equal([801], assets.Where(a => a.Id is > 800 and < 805).Select(a => a.Id));
        var devices = PrineMex.DiContainer.GetInstance<PrineMex.IDL.Recognition.IAssetRadarDeviceRepository>().GetAssetRadarDevicesNotYetAddedToRecognition(context);
        Assert.Equal(["AA:00:00:00:00:06"], devices.Select(d => d.MacAddress));
        Sql(Db, "DELETE FROM tblAssets WHERE AssetID > 800; DELETE FROM tblDeviceFingerPrint; DELETE FROM tblAssetRadarDevice");
    }
}
