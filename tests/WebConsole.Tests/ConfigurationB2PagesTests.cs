using System.Net;

namespace WebConsole.Tests;

public class ConfigurationB2Fixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr11", true);
    public void Dispose() => Site.Dispose();
}

/// <summary>WR-11 configuration pages (server log, asset groups, scanning setup, hub links), as the built-in admin uses them.</summary>
public class ConfigurationB2PagesTests(ConfigurationB2Fixture fixture) : IClassFixture<ConfigurationB2Fixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    private async Task<HttpClient> Admin()
    {
        var browser = _site.Browser();
        Assert.Equal(HttpStatusCode.Found, (await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);
        return browser;
    }

    private static async Task<string> Ok(HttpResponseMessage answer)
    {
        var page = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, page);
        return page;
    }

    [Fact]
    public async Task Server_log_shows_the_chosen_servers_rows_with_a_tab_per_server()
    {
        _site.Sql("INSERT INTO tsysASServers (ServerName, Version) VALUES ('second', '1.0');" +
                  "INSERT INTO tsyserrors (Scanserver, Added, ErrorType, ErrorText) VALUES ('testserver', NOW(), 2, 'IP scan of 10.0.0.1 failed'), ('second', NOW(), 2, 'row of the second server');");
        using var browser = await Admin();
        var page = await Ok(await browser.GetAsync(_site.Url("configuration/ServerLog/Default.aspx?server=testserver")));
        Assert.Contains("IP scan of 10.0.0.1 failed", page);
        Assert.DoesNotContain("row of the second server", page);
        Assert.Contains("<li class=\"active\"><a href=\"/configuration/ServerLog/Default.aspx?server=testserver\">", page);
        Assert.Contains("row of the second server", await Ok(await browser.GetAsync(_site.Url("configuration/ServerLog/Default.aspx?server=second"))));
    }

    [Fact]
    public async Task Scanning_setup_switch_is_stored_and_shown_checked()
    {
        using var browser = await Admin();
        string Box(string page) => System.Text.RegularExpressions.Regex.Match(page, "<input[^>]*isExtendedDisplayScanningEnabled[^>]*>").Value;
        Assert.DoesNotContain("checked", Box(await Ok(await browser.GetAsync(_site.Url("Configuration/ScanningSetupGeneral/")))));
        var url = "configuration/ScanningSetupGeneral/default.aspx?action=enableextendeddisplayscanning&isextendeddisplayscanningenabled=";
        await Ok(await browser.PostAsync(_site.Url(url + "1"), null));
        Assert.Contains("checked=\"checked\"", Box(await Ok(await browser.GetAsync(_site.Url("Configuration/ScanningSetupGeneral/")))));
        await Ok(await browser.PostAsync(_site.Url(url + "0"), null));
        Assert.DoesNotContain("checked", Box(await Ok(await browser.GetAsync(_site.Url("Configuration/ScanningSetupGeneral/")))));
    }
}
