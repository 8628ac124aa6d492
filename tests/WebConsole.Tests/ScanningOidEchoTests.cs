using System.Text.Json.Nodes;
using MySqlConnector;

namespace WebConsole.Tests;

/// <summary>Scanning B (WR-13), the pages joined last: custom OID scanning (Scanning/CustomOidScanning: the targets page, its list
/// OidTargets.aspx and CustomOidScanningActions.aspx's forms and posts) and the agent (LsAgent) pages (Scanning/Echo: the groups
/// page, EchoActions.aspx's forms and posts, a group's agents EchoAssets.aspx, the relay page; Assets/Echo/Assets.aspx, all agents).
/// Without a licence these pages lock their buttons in the browser (featureAllowed); the tests post as the pages' scripts do past
/// that check. The default agent group and the relay row are the ones the scanning service's first start makes.</summary>
public class ScanningOidEchoFixture : IDisposable
{
    public const string DefaultGroup = "5e68399b-fb8c-11f1-9fd0-02fc00000001", Agent1 = "11111111-1111-1111-1111-111111111111", Agent2 = "22222222-2222-2222-2222-222222222222";
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr13c", true);

    public ScanningOidEchoFixture()
    {
        Site.Sql("INSERT IGNORE INTO tsysAssetTypes (AssetType, AssetTypename, AssetTypeIcon16) VALUES (6, 'Switch', 'switch16.png'), (16, 'Printer', 'printer16.png'); " +
                 "INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Lastseen) VALUES (5, 'SW-5', 'SW-5', 6, NOW()), (6, 'PRN-6', 'PRN-6', 16, NOW()); " +
                 "INSERT INTO tblAssetGroups (AssetGroup) VALUES ('Switches'), ('Printers'); " +
                 "INSERT INTO tsysASServers (ServerName, Version) VALUES ('second', '1.0'); " +
                 "INSERT INTO tblEchoGroups (LsAgentGroupID, Name, IsDefault, ServerName) VALUES ('" + DefaultGroup + "', 'Default', 1, 'testserver'); " +
                 "INSERT INTO tblEchoRelayConfig (ServerName, RelayKey) VALUES ('testserver', UUID()); " +
                 "INSERT INTO tsysDeploymentSchedules (ScheduleName, StartTime, ExecutionMode) VALUES ('Nightly', NOW(), 'Daily'); " +
                 "INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, IPAddress, LastLsAgent) VALUES (11, 'LAP-1', 'LAP-1', -1, '10.0.0.11', NOW()), (12, 'LAP-2', 'LAP-2', -1, '10.0.0.12', NOW()); " +
                 "INSERT INTO tblEchoAssets (LsAgentAssetID, LsAgentGroupID, AssetID, ComputerUnique, Status, AssetType, Version) VALUES " +
                 "('" + Agent1 + "', '" + DefaultGroup + "', 11, 'LAP-1', 0, 'NixMachine', '1.2.0'), ('" + Agent2 + "', '" + DefaultGroup + "', 12, 'LAP-2', 0, '-1', '1.1.0')");
    }

    public async Task<HttpClient> Admin()
    {
        var browser = Site.Browser();
        await ConsoleSite.PostLogin(browser, Site.Url("login.aspx"), "", "", "defaultuser");
        return browser;
    }

    public async Task<JsonNode> Post(HttpClient browser, string url, params (string, string)[] form) =>
        JsonNode.Parse(await (await browser.PostAsync(Site.Url(url), new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)))))
            .Content.ReadAsStringAsync())!;

    public object? Scalar(string sql)
    {
        using var conn = new MySqlConnection($"Server=127.0.0.1;Port=3306;Database={Site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        return new MySqlCommand(sql, conn).ExecuteScalar();
    }

    public void Dispose() => Site.Dispose();
}

public class ScanningOidEchoTests(ScanningOidEchoFixture fx) : IClassFixture<ScanningOidEchoFixture>
{
    private const string Oid = "Scanning/CustomOidScanning/CustomOidScanningActions.aspx";

    [Fact]
    public async Task OidTargetsAreAddedListedFilteredEditedSwitchedAndDeleted()
    {
        using var admin = await fx.Admin();
        var page = await admin.GetStringAsync(fx.Site.Url("Scanning/CustomOidScanning/Default.aspx"));
        Assert.Contains("This feature is disabled for your license type.", page);          // no licence: the buttons are locked
        var form = await admin.GetStringAsync(fx.Site.Url(Oid + "?action=AddTarget"));
        Assert.Contains(">Dynamic asset group</option>", form);

        var asset = await fx.Post(admin, Oid + "?action=AddTarget", ("oidtargettype", "1"), ("selectedsnmpoidasset", "5"), ("oidenabled", "on"),
            ("oiddescription", "core switch"), ("snmpoidmappingsteller", "2"), ("snmpoidlabel1", "Uptime"), ("snmpoidmapping1", "1.3.6.1.2.1.1.3.0"),
            ("snmpoidlabel2", "Location"), ("snmpoidmapping2", ".1.3.6.1.2.1.1.6.0"));
        var group = await fx.Post(admin, Oid + "?action=AddTarget", ("oidtargettype", "3"), ("typeselection", "2"), ("oidmanufacturer", "HP"),
            ("oiddeleteonrescan", "on"), ("snmpoidmappingsteller", "1"), ("snmpoidlabel1", "Pages"), ("snmpoidmapping1", "1.3.6.1.2.1.43.10.2.1.4.1.1"));
        Assert.False((bool)asset["Error"]!);
        Assert.False((bool)group["Error"]!);
        var switchId = Convert.ToInt32(fx.Scalar("SELECT TargetID FROM tsysOidTargets WHERE Target = '5'"));
        var printersId = Convert.ToInt32(fx.Scalar("SELECT TargetID FROM tsysOidTargets WHERE Target = '2'"));
        Assert.Equal("1.3.6.1.2.1.1.6.0", fx.Scalar($"SELECT OIDKey FROM tsysOidKeys WHERE TargetID = {switchId} AND Label = 'Location'"));  // leading dot dropped

        var list = await admin.GetStringAsync(fx.Site.Url("Scanning/CustomOidScanning/OidTargets.aspx"));
        Assert.Contains("title=\"SW-5\">SW-5</td>", list);                                   // the target by its asset's name
        Assert.Contains("title=\"Printers\">Printers</td>", list);
        var filtered = await (await admin.PostAsync(fx.Site.Url("Scanning/CustomOidScanning/OidTargets.aspx"), new FormUrlEncodedContent(new Dictionary<string, string>
            { ["oidfilter"] = "1.3.6.1.2.1.1.6", ["enabledfilter"] = "1", ["deleteonrescanfilter"] = "-1", ["mappingsopen"] = switchId.ToString() }))).Content.ReadAsStringAsync();
        Assert.Contains("data-count=\"1\"", filtered);
        Assert.Contains("<label>Location</label><span>(1.3.6.1.2.1.1.6.0)", filtered);     // its mappings shown open
        Assert.DoesNotContain("Printers", filtered);

        var edit = await admin.GetStringAsync(fx.Site.Url(Oid + $"?action=EditTarget&tid={switchId}"));
        Assert.Contains("value=\"Uptime\"", edit);
        Assert.False((bool)(await fx.Post(admin, Oid + $"?action=EditTarget&tid={switchId}", ("oidtargettype", "2"), ("typeselection", "16"),
            ("oidmanufacturer", "Brother"), ("snmpoidmappingsteller", "3"), ("snmpoidlabel3", "Serial"), ("snmpoidmapping3", "1.3.6.1.2.1.43.5.1.1.17.1")))["Error"]!);
        Assert.Equal("Serial", fx.Scalar($"SELECT GROUP_CONCAT(Label) FROM tsysOidKeys WHERE TargetID = {switchId}"));   // mappings replaced
        Assert.Equal(0L, Convert.ToInt64(fx.Scalar($"SELECT Enabled + 0 FROM tsysOidTargets WHERE TargetID = {switchId}")));

        await fx.Post(admin, Oid + $"?action=TargetEnabled&tid={switchId}&enabled=1");
        await fx.Post(admin, Oid + $"?action=TargetDeleteOnRescan&tid={printersId}&delete=0");
        Assert.Equal("1,0", fx.Scalar($"SELECT CONCAT(a.Enabled + 0, ',', b.DeleteOnRescan + 0) FROM tsysOidTargets a, tsysOidTargets b WHERE a.TargetID = {switchId} AND b.TargetID = {printersId}"));

        Assert.False((bool)(await fx.Post(admin, Oid + "?action=DeleteTargets", ("targets[]", switchId.ToString()), ("targets[]", printersId.ToString())))["Error"]!);
        Assert.Equal(0L, Convert.ToInt64(fx.Scalar("SELECT (SELECT COUNT(*) FROM tsysOidTargets) + (SELECT COUNT(*) FROM tsysOidKeys)")));
    }

    [Fact]
    public async Task OidTargetAnswerIsTextAsTheTargetsPageParsesIt()
    {
        using var admin = await fx.Admin();
        var answer = await admin.PostAsync(fx.Site.Url(Oid + "?action=EditTarget&tid=999"), new FormUrlEncodedContent(new Dictionary<string, string>()));
        Assert.Equal("text/plain", answer.Content.Headers.ContentType?.MediaType);   // $.parseJSON(data) throws on a JSON answer jQuery parsed already
    }

    [Fact]
    public async Task OidTargetFormRefusesWhatItChecks()
    {
        using var admin = await fx.Admin();
        async Task<string> Refused(params (string, string)[] form)
        {
            var answer = await fx.Post(admin, Oid + "?action=AddTarget", form);
            Assert.True((bool)answer["Error"]!);
            return (string)answer["Emsg"]!;
        }
        Assert.Contains("not a valid OID", await Refused(("oidtargettype", "3"), ("typeselection", "1"), ("snmpoidmappingsteller", "1"), ("snmpoidmapping1", "1.3.x")));
        Assert.Equal("Please select an asset.", await Refused(("oidtargettype", "1"), ("snmpoidmappingsteller", "1"), ("snmpoidmapping1", "1.3.6")));
        Assert.Equal("Please add at least one OID mapping.", await Refused(("oidtargettype", "3"), ("typeselection", "1"), ("snmpoidmappingsteller", "1")));
        Assert.Equal("Unknown target type.", await Refused(("oidtargettype", "9"), ("typeselection", "1")));
        Assert.Contains("Special signs", await Refused(("oidtargettype", "3"), ("typeselection", "1"), ("oidmodel", "<b>"), ("snmpoidmappingsteller", "1"), ("snmpoidmapping1", "1.3.6")));
        Assert.Equal("The target does not exist.", (string)(await fx.Post(admin, Oid + "?action=TargetEnabled&tid=999&enabled=1"))["Emsg"]!);
        Assert.Equal("No targets selected.", (string)(await fx.Post(admin, Oid + "?action=DeleteTargets"))["Emsg"]!);
        Assert.Equal(0L, Convert.ToInt64(fx.Scalar("SELECT COUNT(*) FROM tsysOidTargets WHERE Target = '1'")));   // nothing refused was stored
    }

    [Fact]
    public async Task ReportTargetListsTheReportsWhoseViewHasAnAssetId()
    {
        fx.Site.Sql("CREATE OR REPLACE VIEW web50oidassets AS SELECT AssetID, AssetName FROM tblAssets; INSERT INTO tsysreports (Reporttitle, Reportquery) VALUES ('Oid assets', 'web50oidassets')");
        using var admin = await fx.Admin();
        var list = await admin.GetStringAsync(fx.Site.Url(Oid + "?action=getreports&selectedReport=web50oidassets&targetid=7"));   // the catalog views' join
        Assert.Contains("<option value=\"web50oidassets\" selected=\"selected\">Oid assets</option>", list);
        Assert.DoesNotContain("web50windowssoftware", list);                                  // a report without AssetID
    }

    private const string Echo = "Scanning/Echo/EchoActions.aspx";

    [Fact]
    public async Task AgentGroupsAreAddedConfiguredAndDeleted()
    {
        using var admin = await fx.Admin();
        Assert.Contains("data-groupid=\"" + ScanningOidEchoFixture.DefaultGroup + "\"", await admin.GetStringAsync(fx.Site.Url("Scanning/Echo/Default.aspx")));
        Assert.Contains("name=\"echogroupname\"", await admin.GetStringAsync(fx.Site.Url(Echo + "?action=AddGroup")));
        var laptops = await fx.Post(admin, Echo + "?action=AddGroup", ("echogroupname", "Laptops"));
        var servers = await fx.Post(admin, Echo + "?action=AddGroup", ("echogroupname", "Servers"));
        string l = (string)laptops["AddedRows"]![0]![0]!, s = (string)servers["AddedRows"]![0]![0]!;
        Assert.Equal("A group with this name already exists.", (string)(await fx.Post(admin, Echo + "?action=AddGroup", ("echogroupname", "Laptops")))["Emsg"]!);
        Assert.Equal("Please enter a group name.", (string)(await fx.Post(admin, Echo + "?action=AddGroup", ("echogroupname", " ")))["Emsg"]!);

        foreach (var action in new[] { $"EnableGroup&groupId={s}&enabled=false", $"ChangeGroupExclusivity&groupId={l}&enabled=true",
                     $"ChangeGroupPerformanceScanningAllowed&groupId={s}&allowed=false", $"ToggleLsAgentScanserverUpdate&groupId={l}&enabled=true",
                     $"ChangeGroupSchedule&groupId={l}&scheduleId=1" })
            Assert.False((bool)(await fx.Post(admin, Echo + "?action=" + action))["Error"]!);
        await fx.Post(admin, Echo + "?action=ToggleAutoUpdate", ("enabled", "true"), ("groupId", l));
        Assert.Equal("Laptops:0,1,1,1,1,1;Servers:1,0,0,0,0,", fx.Scalar("SELECT GROUP_CONCAT(CONCAT(Name, ':', Status, ',', AutoUpdate + 0, ',', AllowPerformanceScanning + 0, ',', " +
            "IsExclusive + 0, ',', ScanserverUpdate + 0, ',', IFNULL(ScheduleID, '')) ORDER BY Name SEPARATOR ';') FROM tblEchoGroups WHERE IsDefault = 0"));
        Assert.Equal("The schedule does not exist.", (string)(await fx.Post(admin, Echo + $"?action=ChangeGroupSchedule&groupId={l}&scheduleId=77"))["Emsg"]!);
        Assert.Equal("The group does not exist.", (string)(await fx.Post(admin, Echo + "?action=EnableGroup&groupId=nonsense&enabled=true"))["Emsg"]!);

        // the scanning servers its agents send to: the group's own first, then the linked ones in order
        Assert.Contains("data-id=\"second\"", await admin.GetStringAsync(fx.Site.Url(Echo + $"?action=AddGroupUrls&groupId={l}")));
        Assert.Equal("second", (string)(await fx.Post(admin, Echo + $"?action=AddGroupUrls&groupId={l}", ("selectedexistingurls", "second")))["AddedRows"]![0]![0]!);
        Assert.True((bool)(await fx.Post(admin, Echo + $"?action=AddGroupUrls&groupId={l}", ("selectedexistingurls", "nosuch")))["Error"]!);
        await fx.Post(admin, Echo + "?action=ChangeUrlOrder", ("sortings", "{\"testserver\":1,\"second\":3}"), ("groupId", l));
        Assert.Equal(3, Convert.ToInt32(fx.Scalar($"SELECT SortOrder FROM tblEchoGroupUrls WHERE LsAgentGroupID = '{l}'")));
        Assert.Equal("The group's own scanning server can't be removed.", (string)(await fx.Post(admin, Echo + $"?action=DeleteGroupUrl&echoUrlID=testserver&groupid={l}"))["Emsg"]!);
        await fx.Post(admin, Echo + $"?action=DeleteGroupUrl&echoUrlID=second&groupid={l}");
        Assert.Equal(0L, Convert.ToInt64(fx.Scalar("SELECT COUNT(*) FROM tblEchoGroupUrls")));

        // deleting: not the default group; a group with agents hands them to the group picked
        await fx.Post(admin, Echo + "?action=MoveToGroup", ("targetGroupId", s), ("AssetIDS", "\"" + ScanningOidEchoFixture.Agent1 + "\""));
        Assert.Equal("The default group can't be deleted.", (string)(await fx.Post(admin, Echo + $"?action=DeleteGroup&groupid={ScanningOidEchoFixture.DefaultGroup}"))["Emsg"]!);
        Assert.Contains("value=\"" + l + "\"", await admin.GetStringAsync(fx.Site.Url(Echo + $"?action=DeleteGroup&groupid={s}")));   // the replacement groups
        Assert.StartsWith("Please select a replacement group", (string)(await fx.Post(admin, Echo + $"?action=DeleteGroup&groupid={s}"))["Emsg"]!);
        var left = Convert.ToInt32(fx.Scalar($"SELECT COUNT(*) FROM tblEchoAssets WHERE LsAgentGroupID = '{ScanningOidEchoFixture.DefaultGroup}'"));
        var deleted = await fx.Post(admin, Echo + $"?action=DeleteGroup&groupid={s}", ("newgroupid", ScanningOidEchoFixture.DefaultGroup));
        Assert.Equal(ScanningOidEchoFixture.DefaultGroup, (string)deleted["ReturnValues"]!["groupid"]!);
        Assert.Equal(left + 1, (int)deleted["ReturnValues"]!["assets"]!);                    // the agent moved back
        Assert.Equal("Default,Laptops", fx.Scalar("SELECT GROUP_CONCAT(Name ORDER BY Name) FROM tblEchoGroups"));
    }

    [Fact]
    public async Task AgentGroupIsRenamedInTheGroupsTable()   // the config table's cell edit: value and the row's groupid
    {
        using var admin = await fx.Admin();
        const string d = ScanningOidEchoFixture.DefaultGroup;
        var other = (string)(await fx.Post(admin, Echo + "?action=AddGroup", ("echogroupname", "Desktops")))["AddedRows"]![0]![0]!;
        Assert.Equal("Head &amp; office", (string)(await fx.Post(admin, Echo, ("action", "Tblechogroups"), ("groupid", d), ("value", " Head & office "), ("originalvalue", "Default")))["AddedRows"]![0]![0]!);
        Assert.Equal("Head & office", fx.Scalar($"SELECT Name FROM tblEchoGroups WHERE LsAgentGroupID = '{d}'"));
        Assert.Equal("A group with this name already exists.", (string)(await fx.Post(admin, Echo, ("action", "Tblechogroups"), ("groupid", d), ("value", "desktops")))["Emsg"]!);
        Assert.Equal("Please enter a group name.", (string)(await fx.Post(admin, Echo, ("action", "Tblechogroups"), ("groupid", d), ("value", "")))["Emsg"]!);
        Assert.Equal("The group does not exist.", (string)(await fx.Post(admin, Echo, ("action", "Tblechogroups"), ("groupid", "0"), ("value", "X")))["Emsg"]!);
        Assert.False((bool)(await fx.Post(admin, Echo, ("action", "CHKTblechogroups"), ("groupid", d), ("undefined", "0")))["Error"]!);   // saved by ToggleAutoUpdate
        await fx.Post(admin, Echo, ("action", "Tblechogroups"), ("groupid", d), ("value", "Default"));
        await fx.Post(admin, Echo + "?action=DeleteGroup&groupid=" + other);
        Assert.Equal("Default", fx.Scalar($"SELECT GROUP_CONCAT(Name) FROM tblEchoGroups WHERE LsAgentGroupID IN ('{d}', '{other}')"));
    }

    [Fact]
    public async Task AgentsAreListedSwitchedAndRemoved()
    {
        using var admin = await fx.Admin();
        var agents = await admin.GetStringAsync(fx.Site.Url($"Scanning/Echo/EchoAssets.aspx?groupid={ScanningOidEchoFixture.DefaultGroup}&sort=2&order=DESC"));
        Assert.True(agents.IndexOf("LAP-2") < agents.IndexOf("LAP-1"));                       // by name, descending
        Assert.Contains("linux16.png", agents);                                                  // the agent of a Unix machine
        Assert.False((bool)(await fx.Post(admin, Echo + "?action=EnableAssets&rel=2", ("echoAssetIds", ScanningOidEchoFixture.Agent1 + "," + ScanningOidEchoFixture.Agent2)))["Error"]!);
        Assert.Equal(2L, Convert.ToInt64(fx.Scalar("SELECT SUM(Status) FROM tblEchoAssets")));
        var all = await (await admin.PostAsync(fx.Site.Url("Assets/Echo/Assets.aspx"), new FormUrlEncodedContent(new Dictionary<string, string> { ["s2"] = "1", ["s3"] = "LAP-2" })))
            .Content.ReadAsStringAsync();
        Assert.Contains("data-assetId=\"" + ScanningOidEchoFixture.Agent2 + "\" data-status=\"Disabled\"", all);
        Assert.DoesNotContain("LAP-1", all);
        Assert.Equal("No assets were selected.", (string)(await fx.Post(admin, Echo + "?action=DeleteAssets", ("echoAssetIds", "")))["Emsg"]!);
        Assert.False((bool)(await fx.Post(admin, Echo + "?action=DeleteAssets", ("echoAssetIds", ScanningOidEchoFixture.Agent2)))["Error"]!);
        Assert.Equal(ScanningOidEchoFixture.Agent1, fx.Scalar("SELECT GROUP_CONCAT(LsAgentAssetID) FROM tblEchoAssets"));
    }

    [Fact]
    public async Task RelayRequestsAreLeftForTheScanningService()
    {
        using var admin = await fx.Admin();
        Assert.Contains("Enable the relay to receive an authentication key.", await admin.GetStringAsync(fx.Site.Url("Scanning/Echo/RelayConfiguration.aspx")));
        await fx.Post(admin, Echo + "?action=EnableRelay&enabled=true");
        await fx.Post(admin, Echo + "?action=OverrideRelayAccess");
        var status = await fx.Post(admin, Echo + "?action=GetRelayStatus");
        Assert.True((bool)status["ReturnValues"]!["enabled"]!);
        Assert.True((bool)status["ReturnValues"]!["requestValidation"]!);
        Assert.True((bool)status["ReturnValues"]!["requestOverride"]!);
        Assert.Equal("Unknown scanning server.", (string)(await fx.Post(admin, Echo + "?action=ChangeRelayCommunicationServer&server=nosuch"))["Emsg"]!);
        await fx.Post(admin, Echo + "?action=ChangeRelayCommunicationServer&server=second");
        await fx.Post(admin, Echo + "?action=EnableRelay&enabled=false");
        Assert.Equal("second:0,0,1", fx.Scalar("SELECT CONCAT(ServerName, ':', Enabled + 0, ',', RequestValidation + 0, ',', RequestDisable + 0) FROM tblEchoRelayConfig"));
    }
}
