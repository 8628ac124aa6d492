using System.Text.RegularExpressions;
using MySqlConnector;

namespace WebConsole.Tests;

/// <summary>Pages no link of the built console reaches (web-remaining.md §6): the asset pages of W3 (scan errors, the asset page's
/// feature notice, the browser extension notice, the scan times) and the root pages of W1, on assets of their own.</summary>
public class NotReachedPagesFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_notreached", true);

    public NotReachedPagesFixture()
    {
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Domain, IPAddress, OScode, Firstseen, Lastseen, Lasttried) VALUES " +
                 "(1, 'WS-ONE', 'WS-ONE', -1, 'CORP', '127.0.0.1', '10.0.19045', '2026-11-01 08:00:00', '2026-12-18 09:00:00', '2026-12-18 09:00:00'), " +
                 "(2, 'SW-CORE', 'SW-CORE', 2, NULL, '127.0.0.2', NULL, '2026-11-02 08:00:00', NULL, NULL)");
        Site.Sql("INSERT INTO tblAssetCustom (AssetID, Manufacturer) VALUES (1, 'Dell Inc.'), (2, 'Cisco')");
        Site.Sql("INSERT INTO tblerrors (AssetID, CFGname, Errortext, ErrorType, LastChanged) VALUES (1, 'Printers', 'RPC server <unavailable>', 0, '2026-12-18 09:01:00'), " +
                 "(1, '', 'Enable remote registry for faster scans', 13, '2026-12-18 09:02:00'), (2, 'SNMP', 'No answer', 0, '2026-12-18 09:03:00')");
        Site.Sql("UPDATE tblAssets SET LastIPScan = '2026-12-17 22:00:00', LastLsAgentDirect = '2026-12-18 07:30:00', LsAgentVersionDirect = '11.2.0', LastseenCredentials = 'lab admin', LasttriedCredentials = 'lab admin, old admin' WHERE AssetID = 1; " +
                 "INSERT INTO tblIndirectScan (AssetId, ScannedById, LastChanged) VALUES (1, 32768, '2026-12-16 06:00:00'); " +
                 "INSERT IGNORE INTO TsysWaittime (CFGCode, CFGname, Waitdays, Mode) VALUES (90, 'SOFTWARE', 0, 0), (91, 'PRINTERS', 7, 1); " +
                 "INSERT INTO tsysLastscan (AssetID, CFGcode, Lasttime, Scantime) VALUES (1, 90, '2026-12-18 09:00:30', 2.5)");
    }

    public async Task<HttpClient> Admin()
    {
        var browser = Site.Browser();
        await ConsoleSite.PostLogin(browser, Site.Url("login.aspx"), "", "", "defaultuser");
        return browser;
    }

    public object? Scalar(string sql)
    {
        using var conn = new MySqlConnection($"Server=127.0.0.1;Port=3306;Database={Site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        using var cmd = new MySqlCommand(sql, conn);
        return cmd.ExecuteScalar();
    }

    public void Dispose() => Site.Dispose();
}

public class NotReachedPagesTests(NotReachedPagesFixture fx) : IClassFixture<NotReachedPagesFixture>
{
    private static string Text(string html) => Regex.Replace(Regex.Replace(html, "<[^>]*>", " "), @"\s+", " ");

    private async Task<string> Get(HttpClient browser, string path)
    {
        var response = await browser.GetAsync(fx.Site.Url(path));
        var body = await response.Content.ReadAsStringAsync();
        Assert.True(200 == (int)response.StatusCode, path + ": " + body);
        return body;
    }

    [Fact]
    public async Task AssetPagesListTheScanErrorsAndTheNoticesOfTheAssetPage()
    {
        using var admin = await fx.Admin();
        var errors = await Get(admin, "Asset/asset_errors.aspx?assetid=1");
        var text = Text(errors);
        Assert.Contains("Scan error Enable remote registry for faster scans", text);   // newest first
        Assert.Contains("Printers RPC server &lt;unavailable&gt;", text);
        Assert.DoesNotContain("No answer", text);
        Assert.Contains("images/lightbulb.png", errors);

        Assert.Contains("<span id=\"assetname\">WS-ONE</span>", errors);                 // on the asset master

        // a switch gets the feature notice of the asset page; a Windows computer with no host type or MAC none
        Assert.Contains("because of your license type", await Get(admin, "Asset/AssetPageFeatureError.aspx?assettype=2&manufacturer=Cisco&hosttypeid=&mac="));
        Assert.Equal("", (await Get(admin, "Asset/AssetPageFeatureError.aspx?assettype=-1&manufacturer=Dell&hosttypeid=&mac=")).Trim());
        Assert.Contains("web browser configuration issue", await Get(admin, "Asset/ConfigureBrowserExtension.aspx"));

        // scan times: each way that reached the asset, the ones that never did hidden, the scan items with the asset's last scan
        var times = Text(await Get(admin, "Asset/AssetScanTime.aspx?AssetID=1"));
        Assert.Contains("IP range: &nbsp; 2026-12-17 22:00:00", times);
        Assert.Contains("SCCM: &nbsp; 2026-12-16 06:00:00", times);                        // an indirect scan
        Assert.Matches(@"Last successful scan: &nbsp; 2026-12-18 09:00:00 &#9432; Credential\(s\): lab admin ", times);    // the credentials the scanning service names
        Assert.Matches(@"Last scan attempt: &nbsp; 2026-12-18 09:00:00 &#9432; Credential\(s\): lab admin, old admin ", times);
        Assert.Contains("LsAgent directly via scan server: &nbsp; 2026-12-18 07:30:00 11.2.0", times);
        Assert.Matches("software Always &nbsp;&nbsp; 2026-12-18 09:00:30&nbsp; 2.50", times);
        Assert.Contains("printers Disabled", times);
    }

    [Fact]
    public async Task RootPagesCheckAWindowsAccountQueueARescanAndRemoveATab()
    {
        using var admin = await fx.Admin();
        // rescan: the asset joins the scan queue the scanning service reads; an asset that is not there is refused
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await (await admin.PostAsync(fx.Site.Url("rescan.aspx?AssetID=2"), null)).Content.ReadAsStringAsync());
        Assert.Equal("1", Convert.ToString(fx.Scalar("SELECT CONCAT(Type) FROM tsysscanqueue WHERE ScanTarget = '2'")));
        Assert.Contains("\"Error\":true", await (await admin.PostAsync(fx.Site.Url("rescan.aspx?AssetID=99"), null)).Content.ReadAsStringAsync());
        Assert.Equal(1L, fx.Scalar("SELECT COUNT(*) FROM tsysscanqueue"));

        // a start page tab made by the add-tab dialog is removed, showing the one left; the last tab stays
        var added = System.Text.Json.JsonDocument.Parse(await (await admin.PostAsync(fx.Site.Url("AddTabs.aspx"),
            new FormUrlEncodedContent(new Dictionary<string, string> { ["txtTabs"] = "Servers" }))).Content.ReadAsStringAsync()).RootElement.GetProperty("Emsg").GetString();
        var left = Convert.ToString(fx.Scalar("SELECT tabid FROM tsysTabs WHERE TabName = 'Dashboard'"));
        Assert.Equal(left, await (await admin.PostAsync(fx.Site.Url("RemoveTab.aspx?ID=" + added), null)).Content.ReadAsStringAsync());
        Assert.Equal("0", await (await admin.PostAsync(fx.Site.Url("RemoveTab.aspx?ID=" + left), null)).Content.ReadAsStringAsync());
        Assert.Equal(1L, fx.Scalar("SELECT COUNT(*) FROM tsysTabs"));

        // the first run's check answers "2" whatever the account (the first run does not stop on it) with the account as written
        var firstRun = await (await admin.PostAsync(fx.Site.Url("CredentialCheck.aspx?type=firstrun"),
            new FormUrlEncodedContent(new Dictionary<string, string> { ["Username"] = "CORP\\jdoe", ["Password"] = "secret" }))).Content.ReadAsStringAsync();
        Assert.Contains("\"Emsg\":\"2\"", firstRun);
        Assert.Contains("[\"CORP\\\\jdoe\"]]", firstRun);
        // a password no domain accepts
        var check = await (await admin.PostAsync(fx.Site.Url("CredentialCheck.aspx"),
            new FormUrlEncodedContent(new Dictionary<string, string> { ["Username"] = "CORP\\jdoe", ["Password"] = "wrong" }))).Content.ReadAsStringAsync();
        Assert.Equal("false", check.Trim());
    }
}
