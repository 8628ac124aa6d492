using System.Net;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace WebConsole.Tests;

public class FirstRunCloudPagesFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr14", true);
    public void Dispose() => Site.Dispose();

    public string Scalar(string sql)
    {
        using var conn = new MySqlConnection($"Server=127.0.0.1;Port=3306;Database={Site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        using var cmd = new MySqlCommand(sql, conn);
        return Convert.ToString(cmd.ExecuteScalar());
    }
}

/// <summary>WR-14: the first-run wizard page with its steps, its actions (admin credentials, cloud link), the scan poller.
/// The cloud side stays behind its not-linked path: no test reaches a cloud address.</summary>
public class FirstRunCloudPagesTests(FirstRunCloudPagesFixture fixture) : IClassFixture<FirstRunCloudPagesFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    private async Task<HttpClient> AdminBrowser()
    {
        var browser = _site.Browser();
        await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser");
        return browser;
    }

    private static Task<HttpResponseMessage> Save(HttpClient browser, string url, string user, string password, string winUser = null) =>
        browser.PostAsync(url + "Firstrun/FirstRunActions.aspx?action=saveadmincredentials", new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["adminAccountUsername"] = user, ["adminAccountPassword"] = password,
            ["winUserAsAdminCheckbox"] = winUser == null ? "false" : "true", ["winUsername"] = winUser ?? "",
        }));

    [Fact]
    public async Task WizardRunsItsStepsAndSavesTheAdminCredentials()
    {
        var browser = await AdminBrowser();
        _site.Sql("DELETE FROM tsysBuiltInAdmin");
        var page = await browser.GetStringAsync(_site.Url("Firstrun/Default.aspx?classic=1"));
        foreach (var step in new[] { "firstrunWelcome", "firstrunLicenseKey", "btnAdminCredentialSubmitKey", "ipRangesDataContainer", "id=\"firstrunScan\"",
                                     "firstrunCloudWelcome", "firstrunCloudLogin", "firstrunCloudPrerequisites" })
            Assert.Contains(step, page);
        Assert.Contains("window.adminCredentials = '0'", page);

        var bad = await (await Save(browser, _site.Url(""), "bad user", "short", "")).Content.ReadAsStringAsync();
        Assert.Contains("\"Error\":true", bad);
        Assert.Contains("This field cannot contain white spaces.", bad);
        Assert.Contains("The password does not meet the requirements.", bad);
        Assert.Contains("\"winUserError\":\"This field cannot be empty.\"", bad);

        var good = await (await Save(browser, _site.Url(""), "boss", "Secret12345", "CORP\\ann")).Content.ReadAsStringAsync();
        Assert.Contains("\"Error\":false", good);
        await Save(browser, _site.Url(""), "chief", "Another1234");
        Assert.Contains("window.adminCredentials = '1'", await browser.GetStringAsync(_site.Url("Firstrun/Default.aspx?classic=1")));
        // one row, the latest; the password is kept only as a salted hash
        Assert.Equal("1", fixture.Scalar("SELECT COUNT(*) FROM tsysBuiltInAdmin WHERE Username = 'chief' AND WindowsUser = '' AND PasswordHash <> 'Another1234'"));
        Assert.Equal("1", fixture.Scalar("SELECT COUNT(*) FROM tsysBuiltInAdmin"));
    }

    [Fact]
    public async Task ActionsAreClosedAfterTheFirstRun()
    {
        var browser = await AdminBrowser();
        _site.Sql("DELETE FROM tsysBuiltInAdmin");
        _site.Sql("UPDATE TsysConfig SET Firstrun = 0");
        try
        {
            var answer = await Save(browser, _site.Url(""), "boss", "Secret12345");
            Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
            Assert.EndsWith("login.aspx", answer.Headers.Location!.ToString());
            Assert.Equal("0", fixture.Scalar("SELECT COUNT(*) FROM tsysBuiltInAdmin"));
        }
        finally { _site.Sql("UPDATE TsysConfig SET Firstrun = 1"); }
    }

    [Fact]
    public async Task CloudLinkActionsRefuseWhileNoCloudSiteIsLinked()
    {
        var browser = await AdminBrowser();
        foreach (var action in new[] { "getcloudlink", "linkusingtoken" })
        {
            var answer = await (await browser.PostAsync(_site.Url("Firstrun/FirstRunActions.aspx?action=" + action), new StringContent(""))).Content.ReadAsStringAsync();
            Assert.Contains("\"Error\":true", answer);
            Assert.Contains("not linked", answer);
        }
    }

    [Fact]
    public async Task LinkingCodeStaysBehindTheLicenceCheck()
    {
        // no licence key and the toggle LinkToCloudNoKey off: the link actions refuse before any cloud call, the link page locks its form
        var browser = await AdminBrowser();
        var answer = await (await browser.PostAsync(_site.Url("configuration/LinkWithCloudSite/LinkWithCloudSiteActions.aspx?action=testlinkingcode"),
            new FormUrlEncodedContent(new Dictionary<string, string> { ["code"] = "ANYCODE" }))).Content.ReadAsStringAsync();
        Assert.Contains("A valid licence key is needed", answer);
        var page = await browser.GetStringAsync(_site.Url("configuration/LinkWithCloudSite/Default.aspx"));
        Assert.Matches("id=\"syncInfoText\"\\s+class=\"disabledbutton\"", page);
    }

    [Fact]
    public async Task ScanPollerCountsTheScansAndTheQueue()
    {
        var browser = await AdminBrowser();
        _site.Sql("DELETE FROM tsysCurrentScans; DELETE FROM tsysscanqueue; " +
                  "INSERT INTO tsysCurrentScans (Scanserver, target) VALUES ('testserver', '10.0.0.1'), ('testserver', '10.0.0.2'); " +
                  "INSERT INTO tsysscanqueue (ServerName, ScanTarget, Type) VALUES ('testserver', '10.0.0.3', 1)");
        var json = await browser.GetStringAsync(_site.Url("Firstrun/FirstRunScan.aspx?action=getdata"));
        Assert.Contains("\"TotalScansProcessing\":2", json);
        Assert.Contains("\"TotalScanqueue\":1", json);
        Assert.Equal(2, Regex.Matches(json, "\"Target\":\"10\\.0\\.0\\.[12]\"").Count);
        Assert.Contains("\"ServerName\":\"testserver\"", json);
    }

    [Fact]
    public async Task ProxyFormShowsTheNamedScanningServersProxy()
    {
        var browser = await AdminBrowser();
        _site.Sql("UPDATE tsysASServers SET EnableProxy = 1, ProxyName = 'proxy.lan', ProxyPort = 3128 WHERE ServerName = 'testserver'");
        var form = await browser.GetStringAsync(_site.Url("Firstrun/CloudFirst/AddProxySettings.aspx?servername=testserver"));
        Assert.Contains("value=\"proxy.lan\"", form);
        Assert.Contains("value=\"3128\"", form);
        Assert.Matches("id=\"enableProxy\" name=\"enableProxy\" checked", form);
        var unknown = await browser.GetStringAsync(_site.Url("Firstrun/CloudFirst/AddProxySettings.aspx?servername=nosuch"));
        Assert.DoesNotMatch("id=\"enableProxy\" name=\"enableProxy\" checked", unknown);
        Assert.Contains("id=\"proxyName\" name=\"proxyName\" class=\"required stylish\" maxLength=\"100\" value=\"\" disabled", unknown);
    }
}
