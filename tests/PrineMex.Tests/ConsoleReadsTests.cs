using System.Reflection;
using Miletra.VCenterScanning.Domain;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>Values the service writes where the web console reads them (the database both share), on the service's own wiring.</summary>
[Collection("PrineMex in-process")]
public class ConsoleReadsTests
{
    private const string Db = "miletra_colx_reads";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    public ConsoleReadsTests() { Assert.NotNull(Wiring); SavePipelineTests.Use(Db); }

    [Fact]
    public void The_ot_notice_of_upgrade_script_1000_is_filed_under_the_consoles_general_category()
    {
        Sql(Db, "DELETE FROM tsysInstallationNotifications");
        var upgrade = DiContainer.GetInstance<global::UpgradeManager>();
        using var conn = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        conn.Open();
        typeof(global::UpgradeManager).GetMethod("RunExtraUpgradeScripts", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(upgrade, [new List<int> { 1000 }, false, conn]);
        Assert.Equal("General", Sql(Db, "SELECT c.CategoryName FROM tsysInstallationNotifications n JOIN tsysNotificationCategories c ON c.NotificationCategoryId = n.Category WHERE n.Title = 'OT assets'"));
    }

    [Fact]
    public void An_esxi_hosts_save_gives_each_guest_asset_the_hosts_asset_the_consoles_asset_page_links()
    {
        Sql(Db, "DELETE FROM tblAssets WHERE AssetID IN (90, 91); INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, Assettype) VALUES (90, 'esx01', 'esx01', '127.0.0.1', 18), (91, 'web01', 'web01', '10.0.0.5', -1);" +
                "DELETE FROM tblAssetMacAddress WHERE AssetID = 91; INSERT INTO tblAssetMacAddress (AssetID, Mac) VALUES (91, '00:50:56:AA:00:01')");
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.AssetID = "90";
        asset.Esxi = new Esxi { InternalKey = "ha-host", Hostname = "esx01", VirtualMachines = [new VirtualMachine { InternalKey = "vm-1", MacAddress = "00:50:56:AA:00:01" }] };
        using var conn = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        conn.Open();
        typeof(IpScanner).GetMethod("SaveVirtualizationData", BindingFlags.NonPublic | BindingFlags.Static, [typeof(PrineMex.Domain.Scanning.ScanningAsset), typeof(System.Data.IDbConnection)])!.Invoke(null, [asset, conn]);
        Assert.Equal("90", Sql(Db, "SELECT EsxiHostAssetId FROM tblAssets WHERE AssetID = 91"));
    }
}
