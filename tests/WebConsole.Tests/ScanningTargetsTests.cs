using System.Text.Json.Nodes;
using MySqlConnector;

namespace WebConsole.Tests;

/// <summary>Scanning targets (W14): the targets list of a scanning server (ScanningTargets.aspx) and the add/edit/enable/delete
/// posts of the scanning actions page (ScanningServerActions.aspx) for IP ranges.</summary>
public class ScanningTargetsFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_scanning", true);

    public ScanningTargetsFixture()
    {
        Site.Sql("INSERT INTO tsysIPScanRanges (Servername, Ipstart, Ipend, Enabled, Description, LastIPScan) VALUES " +
                 "('testserver', '192.168.1.1', '192.168.1.254', 1, 'office lan', '2026-01-02 03:04:00'), " +
                 "('testserver', '10.0.0.1', '10.0.0.50', 0, 'lab', NULL), ('otherserver', '172.16.0.1', '172.16.0.9', 1, 'elsewhere', NULL)");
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
        return new MySqlCommand(sql, conn).ExecuteScalar();
    }

    public void Dispose() => Site.Dispose();
}

public class ScanningTargetsTests(ScanningTargetsFixture fx) : IClassFixture<ScanningTargetsFixture>
{
    private const string Actions = "Scanning/ScanningMethods/ScanningServerActions.aspx";

    private static async Task<JsonNode> Post(HttpClient browser, string url, Dictionary<string, string> form) =>
        JsonNode.Parse(await (await browser.PostAsync(url, new FormUrlEncodedContent(form))).Content.ReadAsStringAsync())!;

    [Fact]
    public async Task ListShowsTheServersTargetsFiltered()
    {
        using var admin = await fx.Admin();
        var all = await admin.GetStringAsync(fx.Site.Url("Scanning/ScanningMethods/ScanningTargets.aspx?Server=testserver&sort=3"));
        Assert.Contains("data-testid=\"10.0.0.1-10.0.0.50\"", all);
        Assert.Contains("data-testid=\"192.168.1.1-192.168.1.254\"", all);
        Assert.DoesNotContain("172.16.0.1", all);
        Assert.Contains("2026-01-02 03:04", all);
        Assert.Contains("checkenabled iprangescanningenabled\" name=\"chkEnabled\" checked='checked'", all); // the enabled range
        var disabled = await admin.GetStringAsync(fx.Site.Url("Scanning/ScanningMethods/ScanningTargets.aspx?Server=testserver&f1=0&f4=LAB"));
        Assert.Contains("10.0.0.1 - 10.0.0.50", disabled);
        Assert.DoesNotContain("192.168.1.1 - ", disabled);
    }

    [Fact]
    public async Task IpRangeIsAddedEditedSwitchedOffAndDeleted()
    {
        using var admin = await fx.Admin();
        var form = await admin.GetStringAsync(fx.Site.Url(Actions + "?action=actaddscanningtarget&Servername=testserver"));
        Assert.Contains("name=\"txtIpStart\"", form);
        // the kinds post the numbers the dialog's script shows their fields for: Azure 14, Microsoft 365 (V2) 19
        foreach (var (value, kind) in new[] { ("14", "azure"), ("19", "office365v2") })
            Assert.Matches($"value=\"{value}\"[^>]*select-scanning-target-{kind}\"", form);

        fx.Site.Sql("UPDATE tsysupdate SET IPScanRanges = NULL");
        var add = await Post(admin, fx.Site.Url(Actions + "?action=actaddscanningtarget&Servername=testserver"), new()
        {
            ["ScanningTarget"] = "3", ["txtIpStart"] = "10.9.0.1", ["txtIpend"] = "10.9.0.20", ["Description"] = "new lab", ["enabledcheck"] = "on",
            ["txtPingTimeout"] = "2", ["chMon"] = "on", ["txtMon"] = "14:05",
        });
        Assert.False((bool)add["Error"]!);
        Assert.Equal(1L, fx.Scalar("SELECT COUNT(*) FROM tsysupdate WHERE IPScanRanges IS NOT NULL"));   // the running service reloads its ranges
        var edit = await admin.GetStringAsync(fx.Site.Url(Actions + "?action=actEditScanTarget&type=3&UniqueInfo=10.9.0.1-10.9.0.20&Servername=testserver"));
        Assert.Contains("name=\"chMon\"  checked=\"checked\"", edit);
        Assert.Contains("name=\"txtMon\" class=\"time\" value=\"14:05\"", edit);

        var saved = await Post(admin, fx.Site.Url(Actions + "?action=actEditScanTarget&type=3&Servername=testserver"), new()
        { ["UniqueInformation"] = "10.9.0.1-10.9.0.20", ["IpStart"] = "10.9.0.1", ["Ipend"] = "10.9.0.99", ["PingTimeout"] = "3", ["Description"] = "wider" });
        Assert.False((bool)saved["Error"]!);
        await Post(admin, fx.Site.Url(Actions + "?action=CHKactaddscanningtarget&ScanServer=testserver"),
            new() { ["TargetName"] = "IP Range", ["Enabled"] = "0", ["UniqueInfo"] = "10.9.0.1-10.9.0.99" });
        Assert.Equal(false, fx.Scalar("SELECT Enabled FROM tsysIPScanRanges WHERE Ipend = '10.9.0.99' AND Description = 'wider'"));

        var delete = new Dictionary<string, string> { ["ScanServer"] = "testserver", ["UniqueInfo"] = "10.9.0.1-10.9.0.99", ["TargetName"] = "IP Range" };
        Assert.False((bool)(await Post(admin, fx.Site.Url(Actions + "?action=actDelScanTarget&Servername=testserver"), delete))["Error"]!);
        Assert.True((bool)(await Post(admin, fx.Site.Url(Actions + "?action=actDelScanTarget&Servername=testserver"), delete))["Error"]!);
        Assert.Equal(0L, fx.Scalar("SELECT COUNT(*) FROM tsysIPScanRanges WHERE Ipstart = '10.9.0.1'"));
    }

    [Fact]
    public async Task RowShowsItsScheduleAndOptions()
    {
        using var admin = await fx.Admin();
        fx.Site.Sql("INSERT INTO tsysIPScanRanges (Servername, Ipstart, Ipend, Day3, Day3Time, NoSSH, SSHport) VALUES ('testserver', '10.7.0.1', '10.7.0.9', 1, '07:15', 1, 2222)");
        var id = fx.Scalar("SELECT IprangeID FROM tsysIPScanRanges WHERE Ipstart = '10.7.0.1'");
        var schedule = await admin.GetStringAsync(fx.Site.Url($"Scanning/ScanningMethods/ShowSchedule.aspx?type=IPrange&servername=testserver&IprangeID={id}"));
        Assert.Contains("Scheduled every wednesday at 07:15", schedule);
        var options = await admin.GetStringAsync(fx.Site.Url($"Scanning/ScanningMethods/ShowOptions.aspx?type=IPrange&servername=testserver&IprangeID={id}"));
        Assert.Contains("<input id=\"nossh\" type=\"checkbox\" checked=\"checked\" disabled", options);
        Assert.Contains("SSH Port: 2222", options);
    }

    [Theory]
    [InlineData("10.5.0.50", "10.5.0.10", "IP end must not be lower than IP start.")]
    [InlineData("10.5.0.300", "10.5.0.10", "IP start is not a valid IPv4 address.")]
    [InlineData("10.5.0.1", "fe80::1", "IP end is not a valid IPv4 address.")]
    [InlineData("", "10.5.0.10", "IP start and IP end are required.")]
    public async Task BadRangeIsRefused(string start, string end, string message)
    {
        using var admin = await fx.Admin();
        var reply = await Post(admin, fx.Site.Url(Actions + "?action=actaddscanningtarget&Servername=testserver"),
            new() { ["ScanningTarget"] = "3", ["txtIpStart"] = start, ["txtIpend"] = end });
        Assert.True((bool)reply["Error"]!);
        Assert.Equal(message, (string)reply["Emsg"]!);
        Assert.Equal(0L, fx.Scalar("SELECT COUNT(*) FROM tsysIPScanRanges WHERE Ipstart LIKE '10.5.%' OR Ipend LIKE '10.5.%'"));
    }

    [Fact]
    public async Task AllTargetsOfAServerAreSwitchedOnAndOffAndTheServerIsDeleted()
    {
        fx.Site.Sql("INSERT INTO tsysASServers (ServerName, Version) VALUES ('srvx', '1.0')");
        fx.Site.Sql("INSERT INTO tsysIPScanRanges (Servername, Ipstart, Ipend, Enabled) VALUES ('srvx', '10.9.0.1', '10.9.0.9', 0)");
        fx.Site.Sql("INSERT INTO tsysASDomains (ServerName, DomainName, NetbiosName, Enabled) VALUES ('srvx', 'corp.local', 'CORP', 0)");
        using var admin = await fx.Admin();
        var all = fx.Site.Url(Actions + "?action=enableallscanningtargets&Servername=srvx");
        Assert.False((bool)(await Post(admin, all, new()))["Error"]!);
        Assert.Equal(2, Convert.ToInt32(fx.Scalar("SELECT (SELECT SUM(Enabled) FROM tsysIPScanRanges WHERE Servername = 'srvx') + (SELECT SUM(Enabled) FROM tsysASDomains WHERE ServerName = 'srvx')")));
        await Post(admin, all + "&disable=disable", new());
        Assert.Equal(0, Convert.ToInt32(fx.Scalar("SELECT SUM(Enabled) FROM tsysIPScanRanges WHERE Servername = 'srvx'")));

        var delete = fx.Site.Url(Actions + "?action=delserver&server=srvx");
        Assert.False((bool)(await Post(admin, delete, new()))["Error"]!);
        Assert.Equal(0L, fx.Scalar("SELECT (SELECT COUNT(*) FROM tsysASServers WHERE ServerName = 'srvx') + (SELECT COUNT(*) FROM tsysIPScanRanges WHERE Servername = 'srvx')"));
        Assert.Equal("This scanning server does not exist.", (string)(await Post(admin, delete, new()))["Emsg"]!);
    }

    [Theory]
    [InlineData("rescanallwarranties", "7,8")]
    [InlineData("rescanfailedwarranties", "8")]
    public async Task WarrantiesJoinTheWarrantyQueue(string action, string queued)
    {
        fx.Site.Sql("DELETE FROM TsysWarrantyQueue; DELETE FROM tblWarranty; INSERT IGNORE INTO tblAssets (AssetID, AssetName) VALUES (7, 'pc7'), (8, 'pc8')");
        fx.Site.Sql("INSERT INTO tblWarranty (AssetId, Error) VALUES (7, NULL), (8, 'Parsing error')");
        using var admin = await fx.Admin();
        Assert.False((bool)(await Post(admin, fx.Site.Url(Actions + "?action=" + action), new()))["Error"]!);
        Assert.Equal(queued, fx.Scalar("SELECT GROUP_CONCAT(AssetId ORDER BY AssetId) FROM TsysWarrantyQueue"));
    }
}
