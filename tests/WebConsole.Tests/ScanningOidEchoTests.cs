using System.Text.Json.Nodes;
using MySqlConnector;

namespace WebConsole.Tests;

/// <summary>Scanning B (WR-13), the pages joined last: custom OID scanning (Scanning/CustomOidScanning: the targets page, its list
/// OidTargets.aspx and CustomOidScanningActions.aspx's forms and posts). Without a licence the targets page locks its buttons in
/// the browser (featureAllowed); the tests post as the page's script does past that check.</summary>
public class ScanningOidEchoFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr13c", true);

    public ScanningOidEchoFixture()
    {
        Site.Sql("INSERT INTO tsysAssetTypes (AssetType, AssetTypename, AssetTypeIcon16) VALUES (6, 'Switch', 'switch16.png'), (16, 'Printer', 'printer16.png'); " +
                 "INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Lastseen) VALUES (5, 'SW-5', 'SW-5', 6, NOW()), (6, 'PRN-6', 'PRN-6', 16, NOW()); " +
                 "INSERT INTO tblAssetGroups (AssetGroup) VALUES ('Switches'), ('Printers')");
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
}
