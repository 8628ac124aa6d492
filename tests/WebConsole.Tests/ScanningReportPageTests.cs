using System.Net;

namespace WebConsole.Tests;

public class ScanningReportPageFixture : IDisposable
{
    // a second scanning server (the Asset Radar logs get server tabs) and two reports of the scanning menu's names: the first commit
    // defines none of them, so the test makes their views and tsysreports rows
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr12_report", true,
        "INSERT INTO tsysASServers (ServerName, Version) VALUES ('second', '2.0'); " +
        "CREATE VIEW web50scannedinlast24hours AS SELECT ServerName AS Scanserver, Version FROM tsysASServers; " +
        "CREATE VIEW web50AssetRadarLogForAllServers AS SELECT ServerName FROM tsysASServers; " +
        "INSERT INTO tsysreports (Reportquery, Reporttitle) VALUES ('web50scannedinlast24hours', 'Scanned in the last 24 hours'), " +
        "('web50AssetRadarLogForAllServers', 'Asset Radar Log For All Servers')");
    public void Dispose() => Site.Dispose();
}

/// <summary>The scanning menu's report page (WR-12, 053 Scanning/report.aspx) as the built-in admin opens it: a report, the Asset Radar
/// log with its server tabs behind the licence check, and a name that is no report.</summary>
public class ScanningReportPageTests(ScanningReportPageFixture fixture) : IClassFixture<ScanningReportPageFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    [Fact]
    public async Task Scanning_report_page_shows_a_report_and_the_asset_radar_log_and_answers_404_for_no_report()
    {
        using var browser = _site.Browser();
        Assert.Equal(HttpStatusCode.Found, (await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);

        var page = await browser.GetStringAsync(_site.Url("Scanning/report.aspx?det=web50scannedinlast24hours"));
        Assert.Contains("<title>Scanned in the last 24 hours</title>", page);
        Assert.Contains("ReportJson.aspx?det=web50scannedinlast24hours", page);
        Assert.DoesNotContain("id=\"selectserverd\"", page);
        Assert.Contains("[\"testserver\",\"1.0\"]", await browser.GetStringAsync(_site.Url("ReportJson.aspx?det=web50scannedinlast24hours&top=250&page=1")));

        // no server performs credential-free device recognition: the banner; no licence: the log stays behind the feature notice
        page = await browser.GetStringAsync(_site.Url("Scanning/report.aspx?det=web50AssetRadarLogForAllServers&title=Asset+Radar+Log"));
        Assert.Contains("id=\"selectserverd\"", page);
        Assert.Contains("det=web50AssetRadarLogForServer&amp;r&amp;title=Asset+Radar+Log+For+Server+second&amp;@server=second", page);
        Assert.Contains("id=\"topBanners\"", page);
        Assert.Contains("This feature is disabled for your license type", page);
        Assert.DoesNotContain("id=\"reptable\"", page);

        var missing = await browser.GetAsync(_site.Url("Scanning/report.aspx?det=web50dnserrors"));
        Assert.Equal(HttpStatusCode.NotFound, missing.StatusCode);
        Assert.Contains("There is no report web50dnserrors.", await missing.Content.ReadAsStringAsync());
    }
}
