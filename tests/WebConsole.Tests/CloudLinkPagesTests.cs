using System.Diagnostics;
using System.Net;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace WebConsole.Tests;

/// <summary>The console with stubs/ConfigCloud as its cloud configuration service. The product's feature toggle LinkToCloudNoKey
/// is on, as a site that links without a licence key sets it; without it linking stays behind the licence check (see
/// FirstRunCloudPagesTests.LinkingCodeStaysBehindTheLicenceCheck).</summary>
public class CloudLinkPagesFixture : IDisposable
{
    public readonly string CloudUrl;
    private readonly Process _cloud;
    public ConsoleSite Site { get; }

    public CloudLinkPagesFixture()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        CloudUrl = $"http://127.0.0.1:{((IPEndPoint)l.LocalEndpoint).Port}/";
        l.Stop();
        _cloud = Process.Start(new ProcessStartInfo("dotnet", $"\"{Path.Combine(ConsoleSite.Repo, "stubs/ConfigCloud/bin/Debug/net10.0/ConfigCloud.dll")}\" --urls {CloudUrl.TrimEnd('/')}")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true })!;
        _cloud.BeginOutputReadLine();
        _cloud.BeginErrorReadLine();
        using (var client = new HttpClient())
            for (var i = 0; ; i++)
            {
                try { client.GetAsync(CloudUrl + "received").Result.Dispose(); break; }
                catch when (i < 300 && !_cloud.HasExited) { Thread.Sleep(100); }
            }
        Site = new ConsoleSite("miletra_test_webconsole_wr14b", false, null,
            new Dictionary<string, string> { ["CloudConfigServiceUrl"] = CloudUrl, ["FeatureToggle.LinkToCloudNoKey"] = "1" });
        Site.Sql("INSERT INTO tsysASServers (ServerName, Version, ServiceLastPolled) VALUES ('alpha', '10.2.0.1', NOW()), ('beta', '9.0.0.5', NOW() - INTERVAL 1 HOUR)");
    }

    public void Dispose()
    {
        Site.Dispose();
        _cloud.Kill();
        _cloud.WaitForExit(10000);
    }

    public string Scalar(string sql)
    {
        using var conn = new MySqlConnection($"Server=127.0.0.1;Port=3306;Database={Site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        using var cmd = new MySqlCommand(sql, conn);
        return Convert.ToString(cmd.ExecuteScalar());
    }
}

/// <summary>WR-14: the cloud link pages: the link's status, the scanning servers and the database shown once linked; the actions
/// page's forms and its linking code, link and unlink actions against the cloud stand-in.</summary>
public class CloudLinkPagesTests(CloudLinkPagesFixture fixture) : IClassFixture<CloudLinkPagesFixture>
{
    private readonly ConsoleSite _site = fixture.Site;
    private readonly HttpClient _cloud = new() { BaseAddress = new Uri(fixture.CloudUrl) };

    private async Task<HttpClient> AdminBrowser()
    {
        var browser = _site.Browser();
        await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser");
        return browser;
    }

    private async Task<string> Action(HttpClient browser, string action, Dictionary<string, string> form) =>
        await (await browser.PostAsync(_site.Url("configuration/LinkWithCloudSite/LinkWithCloudSiteActions.aspx?action=" + action), new FormUrlEncodedContent(form)))
            .Content.ReadAsStringAsync();

    private async Task<string> LinkingCode(string site, string region) =>
        (string)(await (await _cloud.PostAsJsonAsync("api/linking-codes", new { siteName = site, region })).Content.ReadFromJsonAsync<JsonObject>())!["code"]!;

    [Fact]
    public async Task LinkedInstallationShowsItsSiteServersAndDatabase()
    {
        var browser = await AdminBrowser();
        _site.Sql("DELETE FROM tsysCloudConfiguration; INSERT INTO tsysCloudConfiguration (CloudConfigurationId, Region, SiteName, Status, InstallationName, " +
                  "InstallationDescription, ScanningServerName) VALUES (1, 'eu', 'Site <One>', 1, 'Head office', 'Main & servers', 'beta'); " +
                  "DELETE FROM tblAssets; INSERT INTO tblAssets (AssetName) VALUES ('pc1'), ('pc2')");
        await _cloud.PostAsJsonAsync("api/platform/miletra-version", new { version = "10.0.0.0" });
        try
        {
            var status = await browser.GetStringAsync(_site.Url("configuration/LinkWithCloudSite/InstallationStatus.aspx"));
            Assert.Contains(">Site &lt;One&gt;</a>", status);
            Assert.Contains("<td>Head office</td><td> Linked </td><td title=\"Main &amp; servers\">", status);

            // the sync server first (down: polled an hour ago; older than the platform asks), then the others
            var servers = Regex.Replace(await browser.GetStringAsync(_site.Url("configuration/LinkWithCloudSite/ScanserversV2.aspx")), @"\s+", " ");
            Assert.Matches("server_sync.png.*<td>beta</td>.*Scanserver-down.png.*style=\"color: red\" > 9.0.0.5&nbsp;.*Minimum version required: 10.0.0.0"
                           + ".*server.png.*<td>alpha</td>.*Scanserver-up.png.*<td > 10.2.0.1 </td> <td>10.0.0.0</td>", servers);
            Assert.Contains("'1 - 2 of 2 shown'", servers);

            var database = await browser.GetStringAsync(_site.Url("configuration/LinkWithCloudSite/Database.aspx"));
            Assert.Matches(@"<td>[^<]+\\miletra_test_webconsole_wr14b</td>.*MB  </div></td><td>2</td>", database);

            // the link page runs them all
            var page = await browser.GetStringAsync(_site.Url("configuration/LinkWithCloudSite/Default.aspx"));
            foreach (var part in new[] { "Site &lt;One&gt;</a>", "id=\"tblscanservers\"", "id=\"syncdatabase\"", "id=\"changesyncserverV2\"" })
                Assert.Contains(part, page);
            Assert.DoesNotContain("id=\"CheckPrerequisitesForm\"", page);
        }
        finally { _site.Sql("DELETE FROM tsysCloudConfiguration"); }

        // not linked: the link page offers the prerequisite checks, the link's pages show nothing
        Assert.Contains("id=\"CheckPrerequisitesForm\"", await browser.GetStringAsync(_site.Url("configuration/LinkWithCloudSite/Default.aspx")));
        Assert.Equal("", (await browser.GetStringAsync(_site.Url("configuration/LinkWithCloudSite/InstallationStatus.aspx"))).Trim());
        Assert.DoesNotContain("tblscanservers", await browser.GetStringAsync(_site.Url("configuration/LinkWithCloudSite/ScanserversV2.aspx")));
    }

    [Fact]
    public async Task PrerequisiteFormListsTheServersAndChecks()
    {
        var browser = await AdminBrowser();
        var form = await browser.GetStringAsync(_site.Url("configuration/LinkWithCloudSite/LinkWithCloudSiteActions.aspx?action=checkprerequisites"));
        Assert.Matches("<option value=\"alpha\" >alpha</option>\\s*<option value=\"beta\" >beta</option>", form);
        Assert.Contains("<b>0 out of 2</b>", form);
        Assert.Contains("<tr id=\"prerequisite1\"", form);
        Assert.Contains("<tr id=\"prerequisite2\"", form);
        Assert.Contains("id=\"linkingCode\"", await browser.GetStringAsync(_site.Url("configuration/LinkWithCloudSite/LinkWithCloudSiteActions.aspx?action=linkwithcode")));
    }

    // the running scanning service reloads the link (its CloudConfigurationCache) when tsysupdate.CloudConfiguration changes
    [Fact]
    public async Task ALinkIsStampedForTheScanningService()
    {
        var browser = await AdminBrowser();
        _site.Sql("DELETE FROM tsysCloudConfiguration; UPDATE tsysupdate SET CloudConfiguration = NULL");
        await Action(browser, "testlinkingcode", new() { ["code"] = await LinkingCode("East", "eu") });
        Assert.Contains("\"Error\":false", await Action(browser, "linkusinglinkingcode", new() { ["server"] = "alpha" }));
        Assert.NotEqual("", fixture.Scalar("SELECT CloudConfiguration FROM tsysupdate"));
        _site.Sql("DELETE FROM tsysCloudConfiguration");
    }

    [Fact]
    public async Task LinkingCodeLinksAndUnlinksTheInstallation()
    {
        var browser = await AdminBrowser();
        _site.Sql("DELETE FROM tsysCloudConfiguration");
        var north = await LinkingCode("North", "eu");
        var south = await LinkingCode("South", "us");

        Assert.Contains("This field cannot be empty.", await Action(browser, "testlinkingcode", new() { ["code"] = "" }));
        Assert.Contains("This linking code is not valid", await Action(browser, "testlinkingcode", new() { ["code"] = "NOSUCHCODE" }));
        Assert.Contains("Enter a linking code first.", await Action(browser, "linkusinglinkingcode", new() { ["server"] = "alpha" }));

        Assert.Equal("{\"Error\":false,\"Emsg\":\"\",\"ReturnValue\":\"North\"}", await Action(browser, "testlinkingcode", new() { ["code"] = north }));
        Assert.Contains("Choose a sync server.", await Action(browser, "linkusinglinkingcode", new() { ["server"] = "gamma" }));
        Assert.Contains("\"Error\":false", await Action(browser, "linkusinglinkingcode", new() { ["server"] = "alpha" }));
        Assert.Equal("eu|North|1|alpha", fixture.Scalar("SELECT CONCAT_WS('|', Region, SiteName, Status, ScanningServerName) FROM tsysCloudConfiguration"));

        await Action(browser, "testlinkingcode", new() { ["code"] = south });
        Assert.Contains("already linked", await Action(browser, "linkusinglinkingcode", new() { ["server"] = "beta" }));

        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Action(browser, "confirmunlinkinstallation", new() { ["keepdata"] = "1" }));
        Assert.Equal("0", fixture.Scalar("SELECT COUNT(*) FROM tsysCloudConfiguration"));
        Assert.Contains("not linked", await Action(browser, "confirmunlinkinstallation", new() { ["keepdata"] = "0" }));

        Assert.Contains("\"Error\":false", await Action(browser, "linkusinglinkingcode", new() { ["server"] = "beta" }));
        Assert.Equal("us|South|beta", fixture.Scalar("SELECT CONCAT_WS('|', Region, SiteName, ScanningServerName) FROM tsysCloudConfiguration"));
        // a code links once
        Assert.Contains("This linking code is not valid", await Action(browser, "testlinkingcode", new() { ["code"] = north }));

        var received = await _cloud.GetStringAsync("received");
        Assert.Matches("\"kind\":\"link\",\"siteName\":\"North\".*\"scanningServer\":\"alpha\".*\"kind\":\"unlink\".*\"keepData\":true.*\"kind\":\"link\",\"siteName\":\"South\"", received);
        _site.Sql("DELETE FROM tsysCloudConfiguration");
    }
}
