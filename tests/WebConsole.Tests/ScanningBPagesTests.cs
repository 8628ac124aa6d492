using System.Text.Json.Nodes;
using MySqlConnector;

namespace WebConsole.Tests;

/// <summary>Scanning B (WR-13): the scanning queue of a server (Scanning/ScanningQueue/Default.aspx) from the scanning
/// service's tsysCurrentScans rows and its clear queue action; the asset performance pages (Asset/Performance) on tblPerformanceCounters; the performance scanning targets (Scanning/PerformanceScanning) and their last scans; asset radar (Scanning/AssetRadar): a server's settings, all servers, a server's interfaces; the custom scanning add forms (CustomScanningActions); the scanned item intervals (Scanning/Itemwaittime).</summary>
public class ScanningBFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr13", true);

    public ScanningBFixture()
    {
        Site.Sql("UPDATE tsysASServers SET ServiceLastPolled = NOW(); " +
                 "INSERT INTO tsysASServers (ServerName, Version) VALUES ('second', '1.0'); " +
                 "INSERT INTO tsysCurrentScans (Scanserver, target, scantype) VALUES ('testserver', '10.0.0.5', 4), ('testserver', '10.0.0.6', 3), " +
                 "('testserver', 'PC-ONE', 2), ('testserver', 'PC-TWO', 1), ('second', '172.16.0.9', 4); " +
                 "INSERT INTO tblAssetGroups (AssetGroup) VALUES ('Servers'); " +
                 "INSERT INTO tsysPerformanceCounterTargets (Name, TargetGroupType, AssetGroupId, Metrics, `Interval`) VALUES ('Servers perf', 1, 1, 3, 90), ('Picked', 3, NULL, 256, 15); " +
                 "INSERT INTO tsysPerformanceCounterTargetAssets VALUES (2, 5), (2, 6); " +
                 "INSERT INTO tsysPerformanceCounterTargetScans VALUES (1, 'testserver', '2026-03-05 14:07:00', 'Access denied'); " +
                 "UPDATE tsysASServers SET IsAssetRadarEnabled = 2, IsAssetRadarCompatible = 1, AssetRadarCompatibleLastScanned = '2026-03-05 14:07:00' WHERE ServerName = 'testserver'; " +
                 "UPDATE tsysASServers SET IsAssetRadarEnabled = 0 WHERE ServerName = 'second'; " +
                 "INSERT INTO tsysAssetRadarInterfaces (Servername, Name, IpMachine, IpStart, IpEnd, EnabledForAssetRadar) VALUES " +
                 "('testserver', 'eth0', '192.168.1.10', '192.168.1.1', '192.168.1.254', 1), ('second', 'ens9', '10.9.0.2', '10.9.0.1', '10.9.0.254', 0), " +
                 "('second', 'lo', '127.0.0.1', '127.0.0.1', '127.0.0.1', 0)");
        // an asset's performance scans: CPU (1) twice today and once 40 days ago, disk IO (128) of two disks
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Lastseen) VALUES (5, 'SRV-5', 'SRV-5', -1, NOW()); " +
                 "INSERT INTO tblPerformanceCountersScan (Id, AssetId, ScanDateTime) VALUES (1, 5, NOW() - INTERVAL 2 HOUR), (2, 5, NOW() - INTERVAL 1 HOUR), (3, 5, NOW() - INTERVAL 40 DAY); " +
                 "INSERT INTO tblPerformanceCounters (ScanId, MetricType, Identifier, Value) VALUES (1, 1, 'Total', 10), (2, 1, 'Total', 30), (3, 1, 'Total', 99), " +
                 "(1, 128, 'C:', 5), (1, 128, 'D:', 7), (2, 128, 'C:', 9)");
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
    public async Task AssetRadarLogsTickedInTheLogReportAreDeletedAndAListThatIsNoJsonIsRefused()
    {
        fx.Site.Sql("DELETE FROM tblAssetRadarDevice; INSERT INTO tblAssetRadarDevice (Id, MacAddress) VALUES (31, '00:11:22:33:44:01'), (32, '00:11:22:33:44:02'), (33, '00:11:22:33:44:03')");
        using var admin = await fx.Admin();
        async Task<JsonNode> Delete(string ok) => JsonNode.Parse(await (await admin.PostAsync(fx.Site.Url("Scanning/AssetRadar/AssetRadarActions.aspx?action=deletelogswithoutassets"),
            new FormUrlEncodedContent(new Dictionary<string, string> { ["Ok"] = ok }))).Content.ReadAsStringAsync())!;
        Assert.False((bool)(await Delete("{\"31\":\"\",\"33\":\"\"}"))["Error"]!);
        Assert.Equal("32", fx.Scalar("SELECT GROUP_CONCAT(Id) FROM tblAssetRadarDevice")!.ToString());
        Assert.True((bool)(await Delete("31,33"))["Error"]!);
    }

    [Fact]
    public async Task AssetRadarLogReportsDeleteAllDeletesTheShownServersLogsOrAllLogs()
    {
        fx.Site.Sql("DELETE FROM tblAssetRadarDevice; INSERT INTO tblAssetRadarDevice (Id, MacAddress, Scanserver) VALUES (41, 'a1', 'testserver'), (42, 'a2', 'second'), (43, 'a3', 'testserver')");
        using var admin = await fx.Admin();
        async Task Delete(string action, string server) => await admin.PostAsync(fx.Site.Url("Scanning/AssetRadar/AssetRadarActions.aspx?action=" + action),
            new FormUrlEncodedContent(new Dictionary<string, string> { ["server"] = server }));
        await Delete("deletelogsforserver", "testserver");
        Assert.Equal("42", fx.Scalar("SELECT GROUP_CONCAT(Id) FROM tblAssetRadarDevice")!.ToString());
        await Delete("deletealllogs", "");
        Assert.Equal(0L, Convert.ToInt64(fx.Scalar("SELECT COUNT(*) FROM tblAssetRadarDevice")));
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
        // stamped where the scanning service reloads its file and registry caches
        Assert.Equal(1L, fx.Scalar("SELECT COUNT(*) FROM tsysupdate WHERE TsysFiles IS NOT NULL AND TsysRegistry IS NOT NULL"));
    }

    [Fact]
    public async Task ScannedItemIntervalsAreListedAndTheirTablePostsStored()
    {
        fx.Site.Sql("INSERT INTO TsysWaittime (CFGCode, CFGname, Waitdays, Mode, Trackchanges) VALUES (201, 'OS', 3, 0, 1), (202, 'HARDDISK', 1, 1, 0), (203, 'OptionalFeature', 7, 0, 1)");
        using var admin = await fx.Admin();
        var page = (await admin.GetStringAsync(fx.Site.Url("Scanning/Itemwaittime/"))).Replace("\n", " ");
        Assert.Matches(">HARDDISK</td>\\s*<td id=\"Waitdays\">1</td>\\s*<td><select title=\"Mode\"><option value=\"0\">Scan</option><option value=\"1\" selected", page);
        Assert.Matches(">OS</td>(?:(?!</tr>).)*title=\"Trackchanges\" checked=\"checked\" />", page);
        Assert.Matches(">OptionalFeature</td>(?:(?!</tr>).)*title=\"Trackchanges\" disabled=\"disabled\" />", page);   // never tracked

        var url = fx.Site.Url("Scanning/Itemwaittime/ItemwaitTimeActions.aspx");
        async Task<string> Post(params (string, string)[] form) => await (await admin.PostAsync(url,
            new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))))).Content.ReadAsStringAsync();
        Assert.Equal("14", await Post(("action", "actWaittime"), ("CFGCode", "202"), ("value", "14"), ("originalvalue", "1")));
        Assert.Contains("\"Error\":false", await Post(("action", "SELECTactWaittime"), ("CFGCode", "202"), ("Mode", "0")));
        Assert.Contains("\"Error\":false", await Post(("action", "CHKactWaittime"), ("CFGCode", "201"), ("Trackchanges", "0")));
        Assert.Equal("14 0 0", fx.Scalar("SELECT CONCAT_WS(' ', h.Waitdays, h.Mode, o.Trackchanges) FROM TsysWaittime h, TsysWaittime o WHERE h.CFGCode = 202 AND o.CFGCode = 201"));
        Assert.NotNull(fx.Scalar("SELECT TsysWaitTime FROM tsysupdate"));   // the scanning service reloads the items
        Assert.Contains("whole number of days", await Post(("action", "actWaittime"), ("CFGCode", "202"), ("value", "-2")));
        Assert.Contains("Unknown scan mode", await Post(("action", "SELECTactWaittime"), ("CFGCode", "202"), ("Mode", "5")));
        Assert.Contains("was not found", await Post(("action", "actWaittime"), ("CFGCode", "999"), ("value", "2")));
        Assert.Equal(14, Convert.ToInt32(fx.Scalar("SELECT Waitdays FROM TsysWaittime WHERE CFGCode = 202")));
    }

    [Fact]
    public async Task ClearQueueDeletesTheServersScansAndTheQueueAnswersItsCounts()
    {
        using var admin = await fx.Admin();
        var url = fx.Site.Url("Scanning/ScanningQueue/ScanningQueueActions.aspx");
        var cleared = await admin.PostAsync(url, new FormUrlEncodedContent(new Dictionary<string, string> { ["action"] = "clearQueue", ["serverName"] = "second", ["type"] = "6" }));
        Assert.Equal(System.Net.HttpStatusCode.OK, cleared.StatusCode);
        Assert.Equal(0, Convert.ToInt32(fx.Scalar("SELECT COUNT(*) FROM tsysCurrentScans WHERE Scanserver = 'second'")));
        Assert.Equal(4, Convert.ToInt32(fx.Scalar("SELECT COUNT(*) FROM tsysCurrentScans WHERE Scanserver = 'testserver'")));
        fx.Site.Sql("INSERT INTO tsysSettings (SettingName, SettingValue) VALUES ('AuClearScanQueue', 'True')");  // a clear under way
        var json = JsonNode.Parse(await admin.GetStringAsync(url + "?serverName=testserver"))!.AsArray();
        string Value(string name) => json.First(o => (string)o!["Name"]! == name)!["Value"]!.ToJsonString();
        Assert.Equal("[[\"1\"]]", Value("ipscanquecount"));
        Assert.Equal("\"1\"", Value("ClearQueue"));
    }

    [Fact]
    public async Task AssetPerformancePagesChartTheScannedValues()
    {
        using var admin = await fx.Admin();
        var cpu = await admin.GetStringAsync(fx.Site.Url("Asset/Performance/PerformanceChart.aspx?assetId=5&performanceMetricType=1"));
        Assert.Contains("charts[1] = chart;", cpu);
        Assert.Contains("{\"Identifier\":\"Total\",\"Scans\":[{", cpu);
        var scans = cpu[cpu.IndexOf("\"Scans\":[")..];
        Assert.DoesNotContain("99", scans[..scans.IndexOf(']')]);          // 40 days old (the page's view state may hold "99")
        Assert.Contains("<th style=\"padding-right: 4px\">Maximum</th><td>30</td>", cpu);
        Assert.Contains("suggestedMaxY: 100", cpu);                           // a percentage
        var disks = await admin.GetStringAsync(fx.Site.Url("Asset/Performance/PerformanceChart.aspx?assetId=5&performanceMetricType=128"));
        Assert.Contains("<td>C:</td>\r\n                        <td>5</td>\r\n                        <td>9</td>", disks);
        Assert.Contains("<td>D:</td>", disks);
        Assert.Contains("Last scan attempt:", await admin.GetStringAsync(fx.Site.Url("Asset/Performance/LastScan.aspx?assetId=5&metric=3968")));
        Assert.DoesNotContain("Last scan attempt:", await admin.GetStringAsync(fx.Site.Url("Asset/Performance/LastScan.aspx?assetId=5&metric=14")));

        foreach (var page in new[] { "CPU", "Memory", "Disks", "Network" })
        {
            var html = await admin.GetStringAsync(fx.Site.Url($"Asset/Performance/{page}.aspx?AssetID=5"));
            Assert.Contains("Asset/Performance/Network.aspx?AssetID=5\" class=\"" + (page == "Network" ? "selected" : "") + "\">Network</a>", html);
            Assert.Contains(page + " </strong>", html);
            Assert.DoesNotContain("initPerformanceChart", html);              // no licence: the feature notice, no charts
        }
    }

    [Fact]
    public async Task ChartIntervalIsStoredPerMetricAndBadRequestsFail()
    {
        using var admin = await fx.Admin();
        async Task<JsonNode> Interval(string metric, string hours) => JsonNode.Parse(await (await admin.PostAsync(fx.Site.Url("Asset/Performance/PerformanceActions.aspx"),
            new FormUrlEncodedContent(new Dictionary<string, string> { ["action"] = "SetChartInterval", ["MetricType"] = metric, ["chartInterval"] = hours }))).Content.ReadAsStringAsync())!;
        Assert.False((bool)(await Interval("2", "168"))["Error"]!);
        Assert.Contains("var interval = 168;", await admin.GetStringAsync(fx.Site.Url("Asset/Performance/PerformanceChart.aspx?assetId=5&performanceMetricType=2")));
        Assert.True((bool)(await Interval("2", "week"))["Error"]!);
        Assert.Equal(168, Convert.ToInt32(fx.Scalar("SELECT ChartInterval FROM tsysPerformanceMetrics WHERE MetricType = 2")));
        Assert.Equal(24, Convert.ToInt32(fx.Scalar("SELECT ChartInterval FROM tsysPerformanceMetrics WHERE MetricType = 1")));
        var unknown = await admin.GetAsync(fx.Site.Url("Asset/Performance/PerformanceChart.aspx?assetId=5&performanceMetricType=3"));
        Assert.Equal(System.Net.HttpStatusCode.InternalServerError, unknown.StatusCode);
    }

    [Fact]
    public async Task PerformanceTargetActionsAddEditSwitchAndDeleteAndRefuseBadTargets()
    {
        using var admin = await fx.Admin();
        var url = fx.Site.Url("Scanning/PerformanceScanning/PerformanceActions.aspx");
        async Task<JsonNode> Post(params (string, string)[] form) => JsonNode.Parse(await (await admin.PostAsync(url,
            new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))))).Content.ReadAsStringAsync())!;
        (string, string)[] Target(string name, string hours, string minutes, params (string, string)[] more) =>
            new[] { ("Name", name), ("targetGroupType", "3"), ("assets", "5"), ("IntervalHours", hours), ("IntervalMin", minutes), ("performanceGroup1", "on"), ("performanceGroup128", "on") }.Concat(more).ToArray();

        var form = await admin.GetStringAsync(url + "?action=AddPerformanceTarget&isLoad=true");
        Assert.Contains(">Servers</option>", form);
        Assert.Contains("name=\"performanceGroup1024\"", form);
        var added = await Post(Target("Web servers", "2", "0", ("action", "AddPerformanceTarget")));
        Assert.False((bool)added["Error"]!);
        var id = (string)added["AddedRows"]![0]![0]!;
        Assert.Equal("CPU, Disk IO", (string)added["AddedRows"]![0]![5]!);
        Assert.Equal("1 asset(s)", (string)added["AddedRows"]![0]![4]!);
        Assert.Equal(5, Convert.ToInt32(fx.Scalar($"SELECT AssetID FROM tsysPerformanceCounterTargetAssets WHERE PerformanceCounterTargetId = {id}")));
        Assert.NotNull(fx.Scalar("SELECT TsysUpdatePerformanceCounterTargets FROM tsysupdate"));   // the scanning service reloads its targets

        var edited = await Post(Target("Web servers 2", "0", "45", ("action", "EditPerformanceTarget"), ("Id", id)));
        Assert.Equal("45 minute(s)", (string)edited["ReturnObject"]!["IntervalText"]!);
        Assert.Contains("SRV-5", await admin.GetStringAsync(url + $"?action=EditPerformanceTarget&isLoad=true&TargetId={id}"));
        await Post(("action", "ChkTblPerformanceTargets"), ("TargetId", id), ("Enabled", "0"));
        Assert.Equal(0, Convert.ToInt32(fx.Scalar($"SELECT Enabled FROM tsysPerformanceCounterTargets WHERE PerformanceCounterTargetId = {id}")));

        Assert.Equal("The interval must be at least 15 minutes.", (string)(await Post(Target("Fast", "0", "10", ("action", "AddPerformanceTarget"))))["Emsg"]!);
        Assert.True((bool)(await Post(Target("Nobody", "1", "0", ("action", "AddPerformanceTarget"), ("assets", ""))))["Error"]!);
        Assert.True((bool)(await Post(Target("a > b", "1", "0", ("action", "AddPerformanceTarget"))))["Error"]!);
        Assert.True((bool)(await Post(("action", "TblPerformanceTargets"), ("TargetId", id), ("Value", "a < b")))["Error"]!);
        Assert.Equal(1, Convert.ToInt32(fx.Scalar("SELECT COUNT(*) FROM tsysPerformanceCounterTargets WHERE Name LIKE 'Web servers%'")));

        fx.Site.Sql("UPDATE tsysASServers SET ConcurrentThreads = 8");   // 100 assets of 30 s on 8 threads: 375 s, more than a minute
        Assert.Equal("0 days 0 hours 6 minutes 15 second(s)", (string)(await Post(("action", "CalculateScanTime"), ("assetcount", "100"), ("isChecked", "assetsRbtn"), ("hours", "0"), ("minutes", "1")))["ReturnObject"]!);
        Assert.False((bool)(await Post(("action", "DeletePerformanceTarget"), ("TargetId", id)))["Error"]!);
        Assert.Equal(0, Convert.ToInt32(fx.Scalar($"SELECT COUNT(*) FROM tsysPerformanceCounterTargetAssets WHERE PerformanceCounterTargetId = {id}")));
        Assert.Equal(3, Convert.ToInt32(fx.Scalar("SELECT COUNT(*) FROM tsysConfigurationLog")));   // added, edited, deleted
    }
}
