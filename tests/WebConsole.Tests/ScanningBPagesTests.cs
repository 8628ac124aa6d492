using System.Text.Json.Nodes;
using MySqlConnector;

namespace WebConsole.Tests;

/// <summary>Scanning B (WR-13): the scanning queue of a server (Scanning/ScanningQueue/Default.aspx) from the scanning
/// service's tsysCurrentScans rows; the performance scanning targets (Scanning/PerformanceScanning) and their last scans; asset radar (Scanning/AssetRadar): a server's settings, all servers, a server's interfaces; the custom scanning add forms (CustomScanningActions).</summary>
public class ScanningBFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr13", true);

    public ScanningBFixture()
    {
        Site.Sql("UPDATE tsysASServers SET ServiceLastPolled = NOW(); " +
                 "INSERT INTO tsysASServers (ServerName, Version) VALUES ('second', '1.0'); " +
                 "INSERT INTO tsysCurrentScans (Scanserver, target, scantype) VALUES ('testserver', '10.0.0.5', 4), ('testserver', '10.0.0.6', 7), " +
                 "('testserver', 'PC-ONE', 2), ('testserver', 'PC-TWO', 8), ('second', '172.16.0.9', 4); " +
                 "INSERT INTO tblAssetGroups (AssetGroup) VALUES ('Servers'); " +
                 "INSERT INTO tsysPerformanceCounterTargets (Name, TargetGroupType, AssetGroupId, Metrics, `Interval`) VALUES ('Servers perf', 2, 1, 3, 90), ('Picked', 3, NULL, 256, 15); " +
                 "INSERT INTO tsysPerformanceCounterTargetAssets VALUES (2, 5), (2, 6); " +
                 "INSERT INTO tsysPerformanceCounterTargetScans VALUES (1, 'testserver', '2026-03-05 14:07:00', 'Access denied'); " +
                 "UPDATE tsysASServers SET IsAssetRadarEnabled = 2, IsAssetRadarCompatible = 1, AssetRadarCompatibleLastScanned = '2026-03-05 14:07:00' WHERE ServerName = 'testserver'; " +
                 "UPDATE tsysASServers SET IsAssetRadarEnabled = 0 WHERE ServerName = 'second'; " +
                 "INSERT INTO tsysAssetRadarInterfaces (Servername, Name, IpMachine, IpStart, IpEnd, EnabledForAssetRadar) VALUES " +
                 "('testserver', 'eth0', '192.168.1.10', '192.168.1.1', '192.168.1.254', 1), ('second', 'ens9', '10.9.0.2', '10.9.0.1', '10.9.0.254', 0), " +
                 "('second', 'lo', '127.0.0.1', '127.0.0.1', '127.0.0.1', 0)");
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

public class ScanningBPagesTests(ScanningBFixture fx) : IClassFixture<ScanningBFixture>
{
    [Fact]
    public async Task QueueShowsTheServersIpAndWindowsScans()
    {
        using var admin = await fx.Admin();
        var page = await admin.GetStringAsync(fx.Site.Url("Scanning/ScanningQueue/Default.aspx?server=testserver"));
        Assert.Contains("Scanserver 'testserver' is running", page);
        Assert.Contains("<span id=\"Ipscanproccount\">1</span>", page);      // 10.0.0.5 is being scanned
        Assert.Contains("<span id=\"Ipscanquecount\">1</span>", page);       // 10.0.0.6 waits
        Assert.Contains("<span id=\"ActiveWorkgscanproccount\">1</span>", page);
        Assert.Contains("<td>PC-TWO</td>", page);
        Assert.DoesNotContain("172.16.0.9", page);                           // the other server's scan
        Assert.Contains("Default.aspx?server=second", page);                 // a tab per registered server
    }

    [Fact]
    public async Task ServerNotPollingShowsAsDownAndUnknownServerIsLeft()
    {
        using var admin = await fx.Admin();
        var down = await admin.GetStringAsync(fx.Site.Url("Scanning/ScanningQueue/Default.aspx?server=second"));
        Assert.Contains("Scanserver 'second' is down", down);
        Assert.DoesNotContain("btnClearQueue').length", down);                 // no clear button for a stopped service
        var unknown = await admin.GetAsync(fx.Site.Url("Scanning/ScanningQueue/Default.aspx?server=nosuchserver"));
        Assert.DoesNotContain("nosuchserver", await unknown.Content.ReadAsStringAsync()); // sent back to the page without it
    }

    [Fact]
    public async Task PerformanceTargetsListTheirGroupMetricsIntervalAndLastScans()
    {
        using var admin = await fx.Admin();
        var page = await admin.GetStringAsync(fx.Site.Url("Scanning/PerformanceScanning/Default.aspx?Server=testserver"));
        Assert.Contains("<td class=\"targetGroupCell lock\">Servers</td>", page);
        Assert.Contains("<td class=\"metricGroupsCell lock\">CPU, Memory</td>", page);
        Assert.Contains("1 hour(s) 30 minute(s)", page);
        Assert.Contains("<td class=\"targetGroupCell lock\">2 asset(s)</td>", page);
        Assert.Contains("$(\"#performanceTargetConfigurationPanel\").addClass(\"disabledbutton\")", page); // no licence: the panel is locked
        var scans = await admin.GetStringAsync(fx.Site.Url("Scanning/PerformanceScanning/PerformanceLastScans.aspx?id=1"));
        Assert.Contains("TESTSERVER", scans);
        Assert.Contains("Access denied", scans);
        Assert.Contains("Not scanned yet.", await admin.GetStringAsync(fx.Site.Url("Scanning/PerformanceScanning/PerformanceLastScans.aspx?id=2")));
    }

    [Fact]
    public async Task AssetRadarListsServersTheirStateAndInterfaces()
    {
        using var admin = await fx.Admin();
        var all = await admin.GetStringAsync(fx.Site.Url("Scanning/AssetRadar/Default.aspx"));   // two servers: the servers list
        Assert.Contains("<tr class=\"even\" data-servername=\"testserver\">", all);
        Assert.Contains("<tr  data-servername=\"second\">", all);
        Assert.Contains("2026-03-05 14:07:00", all);
        var one = await admin.GetStringAsync(fx.Site.Url("Scanning/AssetRadar/Default.aspx?server=second"));
        Assert.Contains("servername: 'second'", one);
        Assert.DoesNotContain("data-servername=\"testserver\"", one);
        var interfaces = await admin.GetStringAsync(fx.Site.Url("Scanning/AssetRadar/Interfaces.aspx?servername=testserver"));
        Assert.Contains("title=\"192.168.1.1 - 192.168.1.254\"", interfaces);
        Assert.DoesNotContain("ens9", interfaces);
    }

    [Fact]
    public async Task AssetRadarActionsSetModesInterfacesAndOptionsAndRefuseUnknownValues()
    {
        using var admin = await fx.Admin();
        var url = fx.Site.Url("Scanning/AssetRadar/AssetRadarActions.aspx");
        async Task<JsonNode> Post(params (string, string)[] form) => JsonNode.Parse(await (await admin.PostAsync(url,
            new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))))).Content.ReadAsStringAsync())!;

        var missing = await Post(("action", "getmissingenabledinterfaces"), ("servernames", "{\"testserver\":\"\",\"second\":\"\"}"));
        Assert.Equal("second", (string)missing["Columns"]![0]!);
        Assert.Single(missing["Columns"]!.AsArray());
        var set = await Post(("action", "enableassetradars"), ("servernames", "{\"second\":\"1\",\"testserver\":\"\"}"), ("mode", "1"));
        Assert.False((bool)set["Error"]!);
        Assert.Equal(1, Convert.ToInt32(fx.Scalar("SELECT IsAssetRadarEnabled FROM tsysASServers WHERE ServerName = 'second'")));
        Assert.Equal(1, Convert.ToInt32(fx.Scalar("SELECT EnabledForAssetRadar FROM tsysAssetRadarInterfaces WHERE Name = 'ens9'")));
        Assert.Equal(0, Convert.ToInt32(fx.Scalar("SELECT EnabledForAssetRadar FROM tsysAssetRadarInterfaces WHERE Servername = 'second' AND Name = 'lo'"))); // loopback stays off
        var state = await Post(("action", "getdataforservers"), ("servername", "second"));
        Assert.Equal(1, (int)state["ReturnValues"]!["second"]!["IsAssetRadarEnabled"]!);
        Assert.Equal("0", (string)state["ReturnValues"]!["second"]!["IsServiceRunning"]!);          // never polled

        Assert.False((bool)(await Post(("action", "updatepacketforwarding"), ("servername", "testserver"), ("field", "SupportGre"), ("enabled", "1")))["Error"]!);
        Assert.Equal(1, Convert.ToInt32(fx.Scalar("SELECT SupportGre FROM tsysASServers WHERE ServerName = 'testserver'")));
        await Post(("action", "checkcompatibility"), ("servernames", "{\"second\":\"\"}"));
        Assert.Equal(1, Convert.ToInt32(fx.Scalar("SELECT CheckAssetRadarCompatibilityNow FROM tsysASServers WHERE ServerName = 'second'")));

        var badMode = await Post(("action", "enableassetradar"), ("servername", "second"), ("mode", "7"));
        Assert.True((bool)badMode["Error"]!);
        var badField = await Post(("action", "updatepacketforwarding"), ("servername", "testserver"), ("field", "Version"), ("enabled", "1"));
        Assert.True((bool)badField["Error"]!);
        Assert.Equal("1.0", (string)fx.Scalar("SELECT Version FROM tsysASServers WHERE ServerName = 'testserver'")!);
        Assert.Equal(1, Convert.ToInt32(fx.Scalar("SELECT IsAssetRadarEnabled FROM tsysASServers WHERE ServerName = 'second'")));
    }

    [Fact]
    public async Task CustomScanningFormsAddFilesAndRegistryKeys()
    {
        using var admin = await fx.Admin();
        var url = fx.Site.Url("Scanning/CustomScanning/CustomScanningActions.aspx");
        async Task<JsonNode> Post(string action, params (string, string)[] form) => JsonNode.Parse(await (await admin.PostAsync(url + "?action=" + action,
            new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))))).Content.ReadAsStringAsync())!;

        Assert.Contains("name=\"txtRegpath\"", await admin.GetStringAsync(url + "?action=frmaddTsysregistry"));
        Assert.False((bool)(await Post("frmaddTsysfiles", ("txtfilename", @"%windir%\notepad.exe"), ("fEnabled", "on")))["Error"]!);
        Assert.Equal(1, Convert.ToInt32(fx.Scalar(@"SELECT Enabled FROM tsysFiles WHERE Filename = '%windir%\\notepad.exe'")));
        Assert.True((bool)(await Post("frmaddTsysfiles", ("txtfilename", " ")))["Error"]!);
        Assert.False((bool)(await Post("frmaddTsysregistry", ("Rrootkey", "HKEY_LOCAL_MACHINE"), ("txtRegpath", @"SOFTWARE\Vendor"), ("txtRegvalue", "Version")))["Error"]!);
        Assert.Equal(0, Convert.ToInt32(fx.Scalar("SELECT Enabled FROM tsysRegistry WHERE Regvalue = 'Version'")));   // box left unticked
        Assert.True((bool)(await Post("frmaddTsysregistry", ("Rrootkey", "HKEY_NOPE"), ("txtRegpath", "x")))["Error"]!);
        Assert.Equal(1, Convert.ToInt32(fx.Scalar("SELECT COUNT(*) FROM tsysRegistry")));
    }
}
