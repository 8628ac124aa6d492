using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace WebConsole.Tests;

/// <summary>The W5 asset pages of WR-3: the SCCM sections Asset/SCCM/SccmConfig.aspx runs (opened as it runs them: it shows them only
/// once licensed, see AssetSectionPagesTests), the Windows cluster page with its sections and the Hyper-V log page, on a computer SCCM
/// reports, an SCCM site server, two cluster nodes (one a Hyper-V guest) and a Hyper-V host.</summary>
public class AssetSccmClusterPagesFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr3w5", true);

    public AssetSccmClusterPagesFixture()
    {
        Site.Sql(@"INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Domain, IPAddress, Lastseen) VALUES
            (1, 'WS-ONE', 'WS-ONE', -1, 'CORP', '10.0.0.11', NOW()), (2, 'SCCM-SRV', 'SCCM-SRV', -1, 'CORP', '10.0.0.2', NOW()),
            (3, 'NODE-A', 'NODE-A', -1, 'CORP', '10.0.0.31', NOW()), (4, 'NODE-B', 'NODE-B', -1, 'CORP', '10.0.0.32', NOW()),
            (5, 'HV-HOST', 'HV-HOST', -1, 'CORP', '10.0.0.5', NOW());
          INSERT INTO tblSccmServer (SccmServerId, AssetId) VALUES (1, 2);
          INSERT INTO tblSccmSite (SccmSiteId, SccmServerId, Name, Code, BuildNumber, Status, Version) VALUES
            (1, 1, 'Primary site', 'P01', '9122', 'Active', '5.00.9122.1000'), (2, 1, 'Branch site', 'B01', '9122', 'Active', '5.00.9122.1000');
          INSERT INTO tblSccmAsset (AssetID, SccmAssetId, SccmSiteId, ResourceId, Name, BiosSerialNumber, OsCaption, OperatingSystemNameandVersion, PcModel,
              NumberOfCores, TotalPhysicalMemory, LastScanDate) VALUES
            (1, 1, 1, 16777220, 'WS-ONE', 'SN-4711', 'Microsoft Windows 10 Enterprise', 'Microsoft Windows NT Workstation 10.0', 'OptiPlex 7090', 8, 17179869184, '2026-12-17 06:00:00'),
            (99, 2, 1, 16777221, 'GONE-PC', NULL, NULL, 'Microsoft Windows NT Workstation 6.1', 'Latitude E6410', NULL, NULL, NULL);
          INSERT INTO tblSccmSoftware (SccmAssetId, Name, Publisher, Version) VALUES (1, '7-Zip 23.01', 'Igor Pavlov', '23.01'), (1, 'Notepad++', 'Notepad++ Team', '8.6');
          INSERT INTO tblSccmNetworkAdapter (SccmAssetId, Name, MacAddress, IpAddress, DefaultIpGateway, DhcpEnabled) VALUES
            (1, 'Intel(R) Ethernet Connection', '00:11:22:33:44:55', '10.0.0.11', '10.0.0.1', 1), (1, 'Wi-Fi', '66:77:88:99:AA:BB', NULL, NULL, 0);
          INSERT INTO tblWindowsCluster (Id, Name, Domain) VALUES (1, 'CLUSTER-1', 'corp.example');
          INSERT INTO tblWindowsClusterNode (WindowsClusterNodeId, WindowsClusterId, AssetId) VALUES (1, 1, 3), (2, 1, 4);
          INSERT INTO tblHyperVGuest (HyperVGuestID, AssetID, GuestAssetId, Name) VALUES (1, 5, 3, 'NODE-A-VM');
          INSERT INTO tblNtlogMessage (MessageID, Hash, Message) VALUES (1, 'h1', 'Cluster node NODE-B was removed'), (2, 'h2', 'VM started'), (3, 'h3', 'Guest service up');
          INSERT INTO tblWindowsClusterLog (WindowsClusterNodeScannedId, EventMessageId, Eventtype, Eventcode, Sourcename, TimeGenerated) VALUES
            (1, 1, 1, 1135, 'FailoverClustering', '2026-12-18 10:00:00'), (2, 1, 1, 1135, 'FailoverClustering', '2026-12-18 11:00:00');
          INSERT INTO tblHyperVLog (HyperVHostScannedId, EventMessageId, Eventtype, Eventcode, Sourcename, TimeGenerated) VALUES
            (5, 2, 4, 12597, 'Hyper-V-VMMS', '2026-12-18 09:00:00'), (3, 3, 4, 3010, 'Hyper-V-Integration', '2026-12-18 09:30:00');");
    }

    public async Task<HttpClient> Admin()
    {
        var browser = Site.Browser();
        await ConsoleSite.PostLogin(browser, Site.Url("login.aspx"), "", "", "defaultuser");
        return browser;
    }

    public void Dispose() => Site.Dispose();
}

public class AssetSccmClusterPagesTests(AssetSccmClusterPagesFixture fx) : IClassFixture<AssetSccmClusterPagesFixture>
{
    private static string Text(string html) => Regex.Replace(Regex.Replace(html, "<[^>]*>", " ").Replace("&nbsp;", " "), @"\s+", " ");

    private async Task<string> Get(string path)
    {
        using var admin = await fx.Admin();
        var response = await admin.GetAsync(fx.Site.Url(path));
        var body = await response.Content.ReadAsStringAsync();
        Assert.True(200 == (int)response.StatusCode, path + ": " + (int)response.StatusCode + " " + body);
        return body;
    }

    private async Task<JsonNode> Report(string query) => JsonNode.Parse(await Get("ReportJson.aspx?" + query + "&top=100&page=1"))!;

    [Fact]
    public async Task SccmSectionsShowTheAssetItsSoftwareAndAdaptersAndTheServersSitesWithTheirAssets()
    {
        var general = Text(await Get("Asset/SCCM/SummarySections/generalSccmInfo.aspx?assetid=1"));
        Assert.Contains("Bios Serial Number: SN-4711", general);
        Assert.Contains("OS Caption: Microsoft Windows 10 Enterprise", general);
        Assert.Contains("Number of SCCM Network Adapters: 2", general);
        Assert.Contains("SCCM Site Id: 1", general);
        Assert.Contains("Software count: 2", general);
        Assert.Contains("Total Physical Memory: 16 GB", general);

        Assert.Contains("7-Zip 23.01 Igor Pavlov 23.01", Text(await Get("Asset/SCCM/SummarySections/sccmSoftware.aspx?assetid=1")));
        var adapters = Text(await Get("Asset/SCCM/SummarySections/sccmNetworkAdapterInfo.aspx?assetid=1"));
        Assert.Contains("Intel(R) Ethernet Connection 00:11:22:33:44:55 10.0.0.11 10.0.0.1 Yes", adapters);
        Assert.Contains("Wi-Fi 66:77:88:99:AA:BB No", adapters);

        var sites = await Get("Asset/SCCM/SummarySections/sccmSites.aspx?assetid=2");
        Assert.Contains("Branch site B01", Text(sites));
        Assert.Contains("SccmConfig.aspx?AssetID=2&amp;maindet=sccm&amp;subdet=sccmSiteDetails&amp;sccmsiteid=1", sites);
        Assert.Contains("No information found", Text(await Get("Asset/SCCM/SummarySections/sccmSites.aspx?assetid=1")));   // no site server

        var site = await Get("Asset/SCCM/SummarySections/sccmSiteDetails.aspx?assetid=2&sccmsiteid=1");
        Assert.Contains("Code: P01", Text(site));
        Assert.Contains("asset.aspx?AssetID=1\">WS-ONE</a>", site);
        Assert.Contains("GONE-PC Microsoft Windows NT Workstation 6.1 Latitude E6410", Text(site));   // its asset is gone: no link
    }

    [Fact]
    public async Task ClusterPageShowsTheNodesAndTheClusterLogAndHyperVLogPageTheHostsAndTheGuestsLog()
    {
        var information = await Get("Asset/WindowsCluster/WindowsClusterConfig.aspx?AssetID=3&subdet=WindowsClusterInformation");
        Assert.Contains("Windows cluster information", Text(information));
        Assert.Contains("Cluster: CLUSTER-1", Text(information));
        Assert.Contains("asset.aspx?AssetID=4\">NODE-B</a>", information);
        Assert.DoesNotContain(">AssetId<", information);

        Assert.Contains("det=web50GetWindowsClusterLogByWindowsClusterId&amp;@WindowsClusterId=1",
            await Get("Asset/WindowsCluster/WindowsClusterConfig.aspx?AssetID=4&subdet=WindowsClusterLog"));
        var clusterLog = await Report("det=web50GetWindowsClusterLogByWindowsClusterId&@WindowsClusterId=1");
        Assert.Equal(2, (int)clusterLog["Total"]!);
        Assert.Contains("NODE-B", clusterLog["AddedRows"]![0]!.ToJsonString());

        // the guest's cluster log: read through the node that is the guest's own asset
        var guestPage = await Get("Asset/WindowsCluster/WindowsClusterConfig.aspx?AssetID=3&subdet=WindowsClusterLogForGuest");
        Assert.Contains("det=web50HyperVGetWindowsClusterLogByHyperVGuestId&amp;@HyperVGuestId=1", guestPage);
        Assert.Equal(1, (int)(await Report("det=web50HyperVGetWindowsClusterLogByHyperVGuestId&@HyperVGuestId=1"))["Total"]!);

        Assert.Contains("det=web50GetHyperVLogByAssetId&amp;@AssetId=5", await Get("Asset/HyperVLog/HyperVLogConfig.aspx?AssetID=5&subdet=HyperVLog"));
        Assert.Contains("VM started", (await Report("det=web50GetHyperVLogByAssetId&@AssetId=5"))["AddedRows"]!.ToJsonString());
        Assert.Contains("det=web50GetHyperVLogByHyperVGuestId&amp;@HyperVGuestId=1", await Get("Asset/HyperVLog/HyperVLogConfig.aspx?AssetID=3&subdet=HyperVLogForGuest"));
        Assert.Contains("Guest service up", (await Report("det=web50GetHyperVLogByHyperVGuestId&@HyperVGuestId=1"))["AddedRows"]!.ToJsonString());
    }

    [Fact]
    public async Task GuestLogOfAnAssetThatIsNoGuestGoesBackToTheAssetPageAndASectionNameWithAPathIsRefused()
    {
        using var admin = await fx.Admin();
        var notGuest = await admin.GetAsync(fx.Site.Url("Asset/HyperVLog/HyperVLogConfig.aspx?AssetID=4&subdet=HyperVLogForGuest"));
        Assert.Equal(302, (int)notGuest.StatusCode);
        Assert.Equal("/asset.aspx?AssetID=4", notGuest.Headers.Location!.OriginalString);
        // the page's 404 (Mono answers an HttpException a page throws as 500)
        var outside = await admin.GetAsync(fx.Site.Url("Asset/WindowsCluster/WindowsClusterConfig.aspx?AssetID=3&subdet=..%2F..%2FAssetActions"));
        Assert.False(outside.IsSuccessStatusCode);
        Assert.Contains("System.Web.HttpException Not Found", Text(await outside.Content.ReadAsStringAsync()));
    }
}
