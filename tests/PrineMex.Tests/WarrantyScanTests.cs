using System.Configuration;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using PrineMex.LECServiceAgent.BL.Jobs;
using VCenter;
using WarrantySites;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The warranty scan job (WarrantyScanJob → WarrantyScanningService.StartScanning over TsysWarrantyQueue → WarrantyScraper) on the
/// service's own DI wiring, against the warranty sites stand-in (stubs/WarrantySites with its samples) on 127.0.0.1: the sites'
/// addresses are the appSettings WarrantySite:&lt;host&gt;. The job has no licence check; it runs on the server with warranty scanning on.
/// </summary>
[Collection("PrineMex in-process")] // the service's static DB and configuration: one in-process scan test at a time
public class WarrantyScanTests
{
    public WarrantyScanTests() { Assert.NotNull(Wiring); SavePipelineTests.Use(Db); }

    private const string Db = "miletra_warr_test";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);
    private static readonly string[] Hosts = ["support.hp.com", "support.hpe.com", "pcsupport.lenovo.com", "csp.lenovo.com", "www-947.ibm.com", "support.ts.fujitsu.com", "support.dynabook.com"];

    /// <summary>Queues these assets (tblAssets, tblAssetCustom) for the warranty scan, runs the job and waits until each one's scan time is written.</summary>
    private static async Task<WarrantySitesStub> Scan(params (int Id, string Manufacturer, string Model, string Serial, string Sku)[] assets)
    {
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "db", "create.sh"))) root = Path.GetDirectoryName(root)!;
        var (ca, certificate) = LocalCa.Create(IPAddress.Loopback);
        using (var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser)) { store.Open(OpenFlags.ReadWrite); store.Add(ca); }
        var sites = new WarrantySitesStub(Path.Combine(root, "stubs", "WarrantySites", "samples"), certificate);
        try
        {
            // the configuration file is read once per process: the addresses go into the one in use
            var inUse = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            foreach (var host in Hosts)
            {
                inUse.AppSettings.Settings.Remove("WarrantySite:" + host);
                inUse.AppSettings.Settings.Add("WarrantySite:" + host, sites.BaseAddress);
            }
            inUse.Save();
            ConfigurationManager.RefreshSection("appSettings");

            Sql(Db, "DELETE FROM TsysWarrantyQueue; DELETE FROM tblWarrantyDetails; DELETE FROM tblWarranty; DELETE FROM TsysLastscan; DELETE FROM tblAssetCustom; DELETE FROM tblAssets; " +
                    $"UPDATE tsysASServers SET EnableWarrantyScanning = 1 WHERE ServerName = '{ThisServer}'");
            foreach (var a in assets)
                Sql(Db, $"INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, Assettype) VALUES ({a.Id}, 'pc{a.Id}', 'pc{a.Id}', 1);" +
                        $"INSERT INTO tblAssetCustom (AssetID, Manufacturer, Model, Serialnumber, SystemSKU) VALUES ({a.Id}, '{a.Manufacturer}', '{a.Model}', '{a.Serial}', '{a.Sku}');" +
                        $"INSERT INTO TsysWarrantyQueue (AssetId) VALUES ({a.Id})");
            // this server's settings as the configuration refresh reads them: warranty scanning on
            ServiceStart.ScanConfig.ThisServer = ThisServer;
            using (var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection())
            {
                PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
                ServiceStart.ScanConfig.TsysAsServersCache.Update(connection, null);
            }

            DiContainer.GetInstance<WarrantyScanJob>().Execute(new());
            // the job hands the queue to its processing thread
            for (var i = 0; i < 150 && Sql(Db, "SELECT COUNT(*) FROM TsysLastscan WHERE CFGCode = 69") != assets.Length.ToString(); i++)
                await Task.Delay(200);
            Assert.Equal("0", Sql(Db, "SELECT COUNT(*) FROM TsysWarrantyQueue"));
            Assert.Equal(assets.Length.ToString(), Sql(Db, "SELECT COUNT(*) FROM TsysLastscan WHERE CFGCode = 69"));
            return sites;
        }
        finally
        {
            await sites.DisposeAsync();
            using var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Remove(ca);
        }
    }

    [Fact]
    public async Task The_job_saves_each_queued_assets_warranties_from_its_manufacturers_site()
    {
        var sites = await Scan((11, "HP", "EliteBook 840 G8", "5CG1234XYZ", "2Y2D6EA"), (12, "LENOVO", "ThinkPad T14 Gen 2", "PF2ABCDE", "LENOVO_MT_20W0"));

        // HP's result page: the base warranty and the care pack of its additional panel; Lenovo's product look-up, then its warranty page
        Assert.Contains("GET /us-en/warrantyresult?serialNo=5CG1234XYZ&sku=2Y2D6EA", sites.Requests);
        Assert.Contains("GET /products/20W0/PF2ABCDE/warranty?linkTrack=Caps%3ABody_SearchProduct&searchType=6&keyWordSearch=", sites.Requests);
        // an end date covers its whole day
        Assert.Equal("11\tBase Warranty\t2023-03-01 00:00:00\t2026-02-28 23:59:59\n" +
                     "11\tCare Pack Next Business Day Onsite\t2023-03-01 00:00:00\t2028-02-29 23:59:59\n" +
                     "12\tBase Warranty \t2022-06-01 00:00:00\t2025-05-31 23:59:59\n" +
                     "12\tPremier Support Upgrade \t2022-06-01 00:00:00\t2027-05-31 23:59:59",
            Sql(Db, "SELECT w.AssetId, d.ServiceType, d.WarrantyStartDate, d.WarrantyEndDate FROM tblWarrantyDetails d JOIN tblWarranty w ON w.WarrantyId = d.WarrantyId " +
                    "ORDER BY w.AssetId, d.WarrantyEndDate"));
        Assert.Equal("11\tNULL\tNULL\t1\n12\tDE\tNULL\t1", Sql(Db, "SELECT AssetId, PurchaseCountry, Error, LastWarrantySuccess IS NOT NULL FROM tblWarranty ORDER BY AssetId"));
        // the asset: purchased at the earliest start, covered until the latest end, Lenovo's two-letter country
        Assert.Equal("11\t2023-03-01 00:00:00\t2028-02-29 23:59:59\tNULL\n12\t2022-06-01 00:00:00\t2027-05-31 23:59:59\tDE",
            Sql(Db, "SELECT AssetID, PurchaseDate, Warrantydate, WarrantyCountryCode FROM tblAssetCustom ORDER BY AssetID"));
    }

    [Fact]
    public async Task A_serial_the_site_does_not_know_records_the_try_and_no_warranty()
    {
        var sites = await Scan((13, "Lenovo", "ThinkPad-[20XX]-", "PF9UNKNOWN", "LENOVO_MT_20XX"));

        // neither product look-up knows it; the status page says so for its model and for its SKU: "Invalid serial or model",
        // an incomplete answer from the manufacturer, so only the try is kept, without an error
        Assert.Contains("GET /api/v4/mse/getproducts?productId=PF9UNKNOWN", sites.Requests);
        Assert.Contains("GET /api/mse/getproducts?productId=PF9UNKNOWN", sites.Requests);
        Assert.Equal(2, sites.Requests.Count(r => r == "POST /ibapp/il/WarrantyStatus.jsp"));
        Assert.Equal("13\tNULL\tNULL\t1", Sql(Db, "SELECT AssetId, Error, LastWarrantySuccess, LastWarrantyTry IS NOT NULL FROM tblWarranty"));
        Assert.Equal("0", Sql(Db, "SELECT COUNT(*) FROM tblWarrantyDetails"));
        Assert.Equal("NULL", Sql(Db, "SELECT Warrantydate FROM tblAssetCustom WHERE AssetID = 13"));
    }

    // what queues an asset: its scan (IpScanner/ComputerScanner.RegisterIdentifiedAsset → AddAssetIfNeeded) with the warranty sections
    // as the start seeds them (WARRANTY and WARRANTYRETRY Enabled); an IP-scanned asset has no section wait times of its own
    [Fact]
    public void A_scanned_asset_of_a_warranty_maker_joins_the_queue_once()
    {
        Sql(Db, "DELETE FROM TsysWarrantyQueue; DELETE FROM tblWarranty; DELETE FROM tblAssetCustom; DELETE FROM tblAssets; " +
                "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, Assettype) VALUES (21, 'pc21', 'pc21', 1), (22, 'pc22', 'pc22', 1)");
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        DiContainer.GetInstance<IAssetCleanup>().ClearStaleData(connection);
        SavePipelineTests.Use(Db);
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        foreach (var (id, maker) in new[] { ("21", "HP"), ("21", "HP"), ("22", "LabVendor") })
        {
            var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
            (asset.AssetID, asset.Manufacturer, asset.SerialNumber) = (id, maker, "5CG1234XYZ");
            DiContainer.GetInstance<IWarrantyScanning>().AddAssetIfNeeded(asset, connection);
        }
        Assert.Equal("21", Sql(Db, "SELECT GROUP_CONCAT(AssetId) FROM TsysWarrantyQueue"));
    }
}
