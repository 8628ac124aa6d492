using MySqlConnector;
using System.Text.Json.Nodes;

namespace WebConsole.Tests;

/// <summary>The reports: the report page on the reports master, the rows its script loads (ReportJson.aspx), the list of all
/// reports with their totals (totalreport.aspx) and the export (Export.aspx), on a report view of its own.</summary>
public class ReportPagesFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_reports", true);

    public ReportPagesFixture()
    {
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, Assettype, Domain, Description) VALUES (1, 'WS-ALPHA', -1, 'CORP', 'Alice, desk'), " +
                 "(2, 'WS-BETA', -1, 'LAB', NULL), (3, 'printer-2', 16, NULL, NULL)");
        Site.Sql("CREATE VIEW web50repwindowsassets AS SELECT AssetID, AssetName, Domain, Description FROM tblAssets WHERE Assettype = -1");
        Site.Sql("INSERT INTO tsysreports (Reportquery, Reporttitle) VALUES ('web50repwindowsassets', 'Windows assets')");
    }

    public async Task<HttpClient> Admin()
    {
        var browser = Site.Browser();
        await ConsoleSite.PostLogin(browser, Site.Url("login.aspx"), "", "", "defaultuser");
        return browser;
    }

    public void Dispose() => Site.Dispose();
}

public class ReportPagesTests(ReportPagesFixture fx) : IClassFixture<ReportPagesFixture>
{
    private static async Task<JsonNode> Rows(HttpClient browser, string url, Dictionary<string, string>? filters = null) =>
        JsonNode.Parse(await (await browser.PostAsync(url, new FormUrlEncodedContent(filters ?? new Dictionary<string, string>()))).Content.ReadAsStringAsync());

    [Fact]
    public async Task ReportPageLoadsItsRowsFromReportJson()
    {
        using var admin = await fx.Admin();
        var page = await admin.GetStringAsync(fx.Site.Url("Report/report.aspx?det=web50repwindowsassets"));
        Assert.Contains("<title>Windows assets</title>", page);
        Assert.Contains("ReportJson.aspx?det=web50repwindowsassets", page);
        Assert.Contains("id=\"exportcsv\"", page);

        var all = await Rows(admin, fx.Site.Url("ReportJson.aspx?det=web50repwindowsassets&top=1&page=2&order=desc&orderby=AssetName"));
        Assert.Equal(new[] { "AssetID", "AssetName", "Domain", "Description" }, all["Columns"]!.AsArray().Select(c => (string)c!).ToArray());
        Assert.Equal(2, (int)all["Total"]!);
        Assert.Equal("WS-ALPHA", (string)all["AddedRows"]![0]![1]!); // page 2 of 1 row, sorted by name descending
    }

    [Fact]
    public async Task ReportPageLoadsTheScriptDefiningTheColumnRenamesItsTableReads()
    {
        using var admin = await fx.Admin();
        var page = await admin.GetStringAsync(fx.Site.Url("Report/report.aspx?det=web50repwindowsassets"));
        Assert.Contains("reportColumnRenames[columnTitle]", page);
        Assert.Contains("js/constants.js", page);
        var script = await admin.GetStringAsync(fx.Site.Url("js/constants.js"));
        Assert.Contains("var reportColumnRenames = {}", script);
        Assert.Contains("function changeCulumnNames(id)", script);
    }

    [Theory]
    [InlineData("web50repwindowsassets", "AssetName", "beta", "WS-BETA")]
    [InlineData("all", "Report", "windows assets", "Windows assets")]
    public async Task FiltersNarrowTheRows(string det, string column, string text, string expected)
    {
        using var admin = await fx.Admin();
        var rows = await Rows(admin, fx.Site.Url($"ReportJson.aspx?det={det}&top=10&page=1"), new() { [column] = text });
        Assert.Equal(1, (int)rows["Total"]!);
        Assert.Equal(expected, (string)rows["AddedRows"]![0]![0 + (det == "all" ? 0 : 1)]!);
    }

    [Fact]
    public async Task OnlyReportsListedInTsysreportsRun()
    {
        using var admin = await fx.Admin();
        var rows = await Rows(admin, fx.Site.Url("ReportJson.aspx?det=tblADusers&top=10&page=1"));
        Assert.True((bool)rows["Error"]!);
        Assert.Empty(rows["AddedRows"]!.AsArray());
        var total = await Rows(admin, fx.Site.Url("totalreport.aspx"), new() { ["report"] = "tblADusers" });
        Assert.Equal("-1", (string)total["Status"]!);
    }

    [Fact]
    public async Task TotalIsCountedAndKept()
    {
        using var admin = await fx.Admin();
        var total = await Rows(admin, fx.Site.Url("totalreport.aspx"), new() { ["report"] = "web50repwindowsassets" });
        Assert.Equal("2", (string)total["Status"]!);
        using var conn = new MySqlConnection($"Server=127.0.0.1;Port=3306;Database={fx.Site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        using var cmd = new MySqlCommand("SELECT Total FROM tsysreports WHERE Reportquery = 'web50repwindowsassets'", conn);
        Assert.Equal(2, Convert.ToInt32(cmd.ExecuteScalar()));
    }

    [Fact]
    public async Task AProcedureReportRunsWithoutItsParametersAsTheListOpensAndCountsIt()
    {
        using var admin = await fx.Admin();   // web50ArpTable: a procedure of the schema taking @assetid
        var rows = await Rows(admin, fx.Site.Url("ReportJson.aspx?det=web50ArpTable&top=10&page=1"));
        Assert.Null(rows["Error"]);
        Assert.Equal(0, (int)rows["Total"]!);
        Assert.Equal("0", (string)(await Rows(admin, fx.Site.Url("totalreport.aspx"), new() { ["report"] = "web50ArpTable" }))["Status"]!);
    }

    [Fact]
    public async Task RefreshTotalsCountsEveryReportInTheBackgroundAndAnswersItsProgress()
    {
        fx.Site.Sql("UPDATE tsysreports SET Total = NULL");
        using var admin = await fx.Admin();
        var progress = fx.Site.Url("totalreport.aspx?progress=progress");
        Assert.Equal("-1", await admin.GetStringAsync(progress));                    // none running
        Assert.True((await admin.PostAsync(fx.Site.Url("totalreport.aspx?refresh=refresh"), new StringContent(""))).IsSuccessStatusCode);
        for (var i = 0; i < 300 && await admin.GetStringAsync(progress) != "-1"; i++) await Task.Delay(100);   // reports done so far, -1 at the end
        using var conn = new MySqlConnection($"Server=127.0.0.1;Port=3306;Database={fx.Site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        using var cmd = new MySqlCommand("SELECT Total FROM tsysreports WHERE Reportquery = 'web50repwindowsassets'", conn);
        Assert.Equal(2, Convert.ToInt32(cmd.ExecuteScalar()));
    }

    [Fact]
    public async Task RemoveDeletesTheReportWithItsDashboardPlacesAndMailSchedulesOnly()
    {
        fx.Site.Sql("INSERT INTO tsysreports (Reportquery, Reporttitle) VALUES ('web50repold', 'Old laptops'), ('web50repnew', 'New laptops');" +
                    "INSERT INTO tsysHomepage (PageID, HomepageQuery) VALUES (1, 'web50repold'), (1, 'web50repnew');" +
                    "INSERT INTO tsysAlertTimeSchedules (AlertId, ScheduleName) VALUES ('web50repold', 'Daily'), ('web50repnew', 'Daily')");
        using var admin = await fx.Admin();
        var remove = (string report) => Rows(admin, fx.Site.Url("totalreport.aspx?remove=" + Uri.EscapeDataString(report)));
        try
        {
            Assert.False((bool)(await remove("web50repold"))["Error"]!);
            Assert.Equal("web50repnew web50repnew web50repnew", Scalar("SELECT CONCAT_WS(' ', (SELECT GROUP_CONCAT(Reportquery) FROM tsysreports WHERE Reportquery IN ('web50repold', 'web50repnew')), " +
                "(SELECT GROUP_CONCAT(HomepageQuery) FROM tsysHomepage), (SELECT GROUP_CONCAT(AlertId) FROM tsysAlertTimeSchedules))"));

            // the list's script shows Emsg when Error is set: a report no longer there, or the list itself
            var gone = await remove("web50repold");
            Assert.True((bool)gone["Error"]!);
            Assert.Equal("There is no report web50repold.", (string)gone["Emsg"]!);
            Assert.True((bool)(await remove("all"))["Error"]!);
            Assert.Equal("Windows assets", Scalar("SELECT Reporttitle FROM tsysreports WHERE Reportquery = 'web50repwindowsassets'"));
        }
        finally
        {
            fx.Site.Sql("DELETE FROM tsysreports WHERE Reportquery IN ('web50repold', 'web50repnew'); DELETE FROM tsysHomepage; DELETE FROM tsysAlertTimeSchedules");
        }
    }

    [Fact]
    public async Task ExportWritesTheFilteredSortedReportAsCsv()
    {
        using var admin = await fx.Admin();
        var check = JsonNode.Parse(await (await admin.PostAsync(fx.Site.Url("Export.aspx?action=checkIsAllowed"), new StringContent(""))).Content.ReadAsStringAsync());
        Assert.True((bool)check["ReturnValues"]!["IsAllowed"]!);

        var response = await admin.GetAsync(fx.Site.Url("Export.aspx?det=web50repwindowsassets&orderby=assetname&order=asc&[domain]=CORP"));
        Assert.Equal("text/csv", response.Content.Headers.ContentType!.MediaType);
        var lines = (await response.Content.ReadAsStringAsync()).TrimEnd().Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
        Assert.Equal(new[] { "AssetID,AssetName,Domain,Description", "1,WS-ALPHA,CORP,\"Alice, desk\"" }, lines);

        Assert.Equal(404, (int)(await admin.GetAsync(fx.Site.Url("Export.aspx?det=nosuchreport"))).StatusCode);
    }

    private string? Scalar(string sql)
    {
        using var conn = new MySqlConnection($"Server=127.0.0.1;Port=3306;Database={fx.Site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        using var cmd = new MySqlCommand(sql, conn);
        return cmd.ExecuteScalar() is { } v and not DBNull ? Convert.ToString(v) : null;
    }
}
