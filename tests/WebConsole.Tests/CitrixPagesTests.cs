using System.Net;
using System.Text.RegularExpressions;

namespace WebConsole.Tests;

public class CitrixPagesFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_citrix", true);

    public CitrixPagesFixture()
    {
        // a pool, its hosts and guests as the scanning service's XenServer save writes them (XenServerScanTests): the pool an asset of
        // type 71, its hosts the assets the IP scan made (type 52, XenServer), its virtual machines assets of type 72
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, Assettype, IPAddress, XenPoolAssetId, Lastseen) VALUES " +
                 "(70, 'xen01', 'xen01', 52, '127.0.0.1', 75, NULL), (74, 'xen02', 'xen02', 52, '127.0.0.2', 75, NULL), " +
                 "(75, 'XenPool-pool-uuid-1', 'lab pool', 71, '127.0.0.1', NULL, NULL), (76, 'XenVM-v1', 'web', 72, NULL, 75, '2026-03-01 10:20:30'), " +
                 "(77, 'XenVM-v2', 'db', 72, NULL, 75, '2026-03-01 10:20:30'), (78, 'pc', 'pc', -1, '10.0.0.9', NULL, NULL);" +
                 "INSERT INTO tblAssetCustom (AssetID) VALUES (70), (74), (75), (76), (77), (78);" +
                 "INSERT INTO tblCitrixPool (PoolId, AssetId, Uuid, Name, Description) VALUES (1, 75, 'pool-uuid-1', 'lab pool', 'rack 3');" +
                 "INSERT INTO tblCitrixHost (HostId, PoolId, AssetId, Uuid, Name, Hostname, Address, IsMaster) VALUES " +
                 "(1, 1, 70, 'h1', 'xen01', 'xen01.lab', '127.0.0.1', 1), (2, 1, 74, 'h2', 'xen02', 'xen02.lab', '127.0.0.2', 0);" +
                 "INSERT INTO tblCitrixGuest (GuestId, AssetId, PoolId, HostId, Uuid, NameLabel, PowerState, VcpusMax, MemoryStaticMax, ApplianceId) VALUES " +
                 "(1, 76, 1, 2, 'v1', 'web', 'Running', 2, 2147483648, NULL), (2, 77, 1, 2, 'v2', 'db', 'Halted', 4, 4294967296, 1);" +
                 // what the pages read beyond that (the scan does not fill these yet)
                 "INSERT INTO tblCitrixAppliance (ApplianceId, Name, Description) VALUES (1, 'shop', 'web shop');" +
                 "INSERT INTO tblCitrixNetwork (NetworkId, PoolId, Name, Bridge, Mtu) VALUES (1, 1, 'Pool-wide network', 'xenbr0', 1500);" +
                 "INSERT INTO tblCitrixPhysicalInterface (HostId, DeviceName, Mac, Mtu, Ip, CurrentlyAttached) VALUES (2, 'eth0', '00:16:3e:71:2b:02', 1500, '127.0.0.2', 1);" +
                 "INSERT INTO tblCitrixStorage (StorageId, PoolId, HostId, Name, Type, Shared, PhysicalSize) VALUES (1, 1, NULL, 'NFS store', 'nfs', 1, 1073741824), " +
                 "(2, 1, 2, 'Local storage xen02', 'lvm', 0, 536870912), (3, 1, 1, 'Local storage xen01', 'lvm', 0, 536870912);" +
                 "INSERT INTO tblCitrixPhysicalBlockDevice (StorageId, HostId, CurrentlyAttached, Location, Type) VALUES (1, 2, 1, 'nas:/export/xen', 'nfs');" +
                 "INSERT INTO tblCitrixVirtualDiskImage (VirtualDiskImageId, StorageId, Name, VirtualSize) VALUES (1, 1, 'web disk 0', 10737418240);" +
                 "INSERT INTO tblCitrixVirtualInterface (GuestId, NetworkId, Device, Mac, Mtu, CurrentlyAttached) VALUES (1, 1, '0', '00:16:3e:4f:11:b7', 1500, 1);" +
                 "INSERT INTO tblCitrixVirtualBlockDevice (GuestId, VirtualDiskImageId, Device, UserDevice, Mode, Bootable) VALUES (1, 1, 'xvda', '0', 'RW', 1)");
    }

    public async Task<HttpClient> Admin()
    {
        var browser = Site.Browser();
        Assert.Equal(HttpStatusCode.Found, (await ConsoleSite.PostLogin(browser, Site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);
        return browser;
    }

    public void Dispose() => Site.Dispose();
}

/// <summary>WR-3/WR-4: the Citrix summary of the asset page (Asset/Summary/CitrixSummaryData.aspx, 160's two halves) for a XenServer
/// pool, host and guest, and the Citrix overview widget (Widgets/CitrixOverview.aspx).</summary>
public class CitrixPagesTests(CitrixPagesFixture fx) : IClassFixture<CitrixPagesFixture>
{
    private static string Text(string html) => Regex.Replace(Regex.Replace(html, "<[^>]*>", " "), @"(\s|&nbsp;)+", " ").Trim();

    private static async Task<string> Summary(HttpClient browser, ConsoleSite site, int assetId, int type)
    {
        var answer = await browser.GetAsync(site.Url($"Asset/Summary/CitrixSummaryData.aspx?AssetID={assetId}&type={type}"));
        Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
        return await answer.Content.ReadAsStringAsync();
    }

    [Fact]
    public async Task A_pools_asset_page_loads_its_hosts_networks_storage_appliances_and_settings()
    {
        using var admin = await fx.Admin();
        // the asset page asks for the summary with the asset's type, as the scan saved the pool
        Assert.Contains("?AssetID=75&type=71", await admin.GetStringAsync(fx.Site.Url("asset.aspx?AssetID=75")));
        var page = Text(await Summary(admin, fx.Site, 75, 71));
        Assert.Contains("xen01.lab xen01 yes 127.0.0.1", page);
        Assert.Contains("xen02.lab xen02 no 127.0.0.2", page);
        Assert.Contains("eth0 00:16:3e:71:2b:02 1500", page);                    // the hosts' interfaces
        Assert.Contains("0 00:16:3e:4f:11:b7 False 1500", page);                 // the guests' interfaces
        Assert.Contains("Pool-wide network xenbr0 1500", page);
        Assert.Contains("Local storage xen01", page);
        Assert.Contains("NFS store", page);
        Assert.Contains("shop web shop 1", page);                                // the appliance and its one guest
        Assert.Contains("Description: rack 3", page);                            // the pool's own rows, only for a pool
    }

    [Fact]
    public async Task A_guests_asset_page_names_the_XenServer_host_the_scan_saved_it_on()
    {
        using var admin = await fx.Admin();
        // guest 76 runs on host 2 (tblCitrixGuest.HostId), whose asset is xen02 (74)
        var page = await admin.GetStringAsync(fx.Site.Url("asset.aspx?AssetID=76"));
        Assert.Contains("XenServer:</td><td class=\"assetsummarydata\"><a href=\"/asset.aspx?AssetID=74\" rel=\"74\">xen02</a>", page);
    }

    [Fact]
    public async Task A_hosts_summary_lists_its_guests_interfaces_and_the_storage_it_reaches()
    {
        using var admin = await fx.Admin();
        Assert.Contains("?AssetID=74&type=52", await admin.GetStringAsync(fx.Site.Url("asset.aspx?AssetID=74")));
        var html = await Summary(admin, fx.Site, 74, 52);
        var page = Text(html);
        Assert.Contains("db 4 GB 4 Halted 2026-03-01 10:20:30", page);
        Assert.Contains("web 2 GB 2 Running", page);
        Assert.Contains("images/XENServer_Guest16.png", html);                  // the guest's asset type icon
        Assert.Contains("eth0 00:16:3e:71:2b:02", page);
        // its local storage and the pool's shared one, with the block device and the disk image beneath; not the other host's
        Assert.Contains("Local storage xen02", page);
        Assert.Contains("yes nas:/export/xen nfs", page);
        Assert.Contains("web disk 0", page);
        Assert.DoesNotContain("Local storage xen01", page);
        Assert.DoesNotContain("Description: rack 3", page);
    }

    [Fact]
    public async Task A_guests_summary_shows_its_interfaces_and_disk_drives()
    {
        using var admin = await fx.Admin();
        var page = Text(await Summary(admin, fx.Site, 76, 72));
        Assert.Contains("0 00:16:3e:4f:11:b7", page);
        Assert.Contains("yes no xvda no RW", page);                              // bootable, not attached, device, not empty, mode
        Assert.Contains("web disk 0", page);
        Assert.DoesNotContain("xen01", page);
    }

    [Fact]
    public async Task An_asset_that_is_no_pool_host_or_guest_gets_an_empty_summary()
    {
        using var admin = await fx.Admin();
        // as a pool (no pool row: the pool stays null) and as a host (no host row, no guests): only the empty wrapper the asset page removes
        foreach (var type in new[] { 71, 52 })
            Assert.Equal("<div id=\"citrixSummaryTemp\"></div>", (await Summary(admin, fx.Site, 78, type)).Trim());
        // the summary needs the asset and its type
        Assert.Equal(HttpStatusCode.InternalServerError, (await admin.GetAsync(fx.Site.Url("Asset/Summary/CitrixSummaryData.aspx?AssetID=75"))).StatusCode);
    }

    [Fact]
    public async Task The_overview_widget_keeps_its_settings_and_shows_the_pools_only_past_the_licence_check()
    {
        using var admin = await fx.Admin();
        Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM tsysWidgets WHERE Url = 'Widgets/CitrixOverview.aspx'")));
        var url = fx.Site.Url("Widgets/CitrixOverview.aspx?id=61");
        var page = await admin.GetStringAsync(url);
        Assert.Contains("class=\"licenseWarning\"", page);                       // this installation has no valid licence: no tree
        Assert.DoesNotContain("lab pool", page);

        var saved = await admin.PostAsync(url, new FormUrlEncodedContent(new Dictionary<string, string> { ["showguests"] = "on", ["showvdi"] = "on", ["citrixheight"] = "250" }));
        Assert.Equal(HttpStatusCode.OK, saved.StatusCode);
        page = await admin.GetStringAsync(url);
        Assert.Contains("height: 250px;\" id=\"citrixpools61\"", page);
        // guests show only under hosts: with hosts off its box is cleared and disabled
        Assert.Contains("name=\"showguests\"  id=\"showguests61\" disabled=\"disabled\"", page);
        Assert.Contains("name=\"showvdi\" checked=\"checked\"", page);
        Assert.DoesNotContain("name=\"showtemplates\" checked=\"checked\"", page);
    }

    private object? Scalar(string sql)
    {
        using var conn = new MySqlConnector.MySqlConnection($"Server=127.0.0.1;Port=3306;Database={fx.Site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        using var cmd = new MySqlConnector.MySqlCommand(sql, conn);
        return cmd.ExecuteScalar();
    }
}
