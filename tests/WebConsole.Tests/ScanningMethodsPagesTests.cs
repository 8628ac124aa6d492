using System.Text.Json.Nodes;
using MySqlConnector;

namespace WebConsole.Tests;

/// <summary>Scanning A (WR-12): the scanning methods page of a server with its blocks (scanning exclusions, LDAP(S)
/// configurations, scanning scope) and the posts of their dialogs, writing the tables the scanning service reads.</summary>
public class ScanningMethodsFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr12", true);

    public ScanningMethodsFixture() => Site.Sql("INSERT INTO tsysASServers (ServerName, Version) VALUES ('otherserver', '1.0')");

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

public class ScanningMethodsPagesTests(ScanningMethodsFixture fx) : IClassFixture<ScanningMethodsFixture>
{
    private const string Methods = "Scanning/ScanningMethods/";

    private static async Task<JsonNode> Post(HttpClient browser, string url, Dictionary<string, string> form) =>
        JsonNode.Parse(await (await browser.PostAsync(url, new FormUrlEncodedContent(form))).Content.ReadAsStringAsync())!;

    [Fact]
    public async Task MethodsPageShowsTheServerWithItsBlocks()
    {
        using var admin = await fx.Admin();
        var page = await admin.GetStringAsync(fx.Site.Url(Methods + "Default.aspx?server=otherserver"));
        Assert.Contains("var server = \"otherserver\";", page);
        Assert.Contains("id=\"Tab_testserver\"", page);                      // two servers: a tab each
        Assert.Contains("id=\"acteditexclusion\"", page);                    // the exclusions block
        Assert.Contains("id=\"ldapConfigurationsTable\"", page);             // the LDAP(S) block
        Assert.Contains("id=\"scanningScopeConfigBlock\"", page);            // the scope block
    }

    [Fact]
    public async Task ExclusionsAreAddedListedFilteredAndDeleted()
    {
        using var admin = await fx.Admin();
        var actions = fx.Site.Url(Methods + "ScanningServerActions.aspx?action=acteditexclusion&Servername=testserver");
        Assert.Contains("name=\"excludewindows\"", await admin.GetStringAsync(actions));
        Assert.False((bool)(await Post(admin, actions, new() { ["ExclusionType"] = "1", ["AssetExclusionReason"] = "-1", ["comment"] = "old kiosk", ["excludewindows"] = "KIOSK*", ["servertestserver"] = "on" }))["Error"]!);
        Assert.False((bool)(await Post(admin, actions, new() { ["ExclusionType"] = "4", ["AssetExclusionReason"] = "0", ["IpAddress"] = "10.4.0.1-10.4.0.9", ["servertestserver"] = "on", ["serverotherserver"] = "on" }))["Error"]!);
        Assert.Equal(2L, fx.Scalar("SELECT COUNT(*) FROM tsysIPExclude WHERE IPAddress = '10.4.0.1-10.4.0.9'"));
        Assert.Equal(1L, fx.Scalar("SELECT COUNT(*) FROM tsysupdate WHERE DoNotScans IS NOT NULL AND IPExcludes IS NOT NULL"));   // the service reloads them

        var list = await admin.GetStringAsync(fx.Site.Url(Methods + "ScanningExclusions.aspx?Server=testserver&type=-1"));
        Assert.Contains("KIOSK*", list);
        Assert.Contains("otherserver, testserver", list);                   // one row, the servers it holds for
        var ips = await admin.GetStringAsync(fx.Site.Url(Methods + "ScanningExclusions.aspx?Server=testserver&type=4"));
        Assert.Contains("10.4.0.1-10.4.0.9", ips);
        Assert.DoesNotContain("KIOSK*", ips);

        var delete = fx.Site.Url(Methods + "ScanningServerActions.aspx?action=delExclude&Servername=otherserver&type=4&target=10.4.0.1-10.4.0.9");
        Assert.False((bool)(await Post(admin, delete, new() { ["excludeOption"] = "" }))["Error"]!);
        Assert.Equal("testserver", fx.Scalar("SELECT GROUP_CONCAT(ServerName) FROM tsysIPExclude WHERE IPAddress = '10.4.0.1-10.4.0.9'"));
        Assert.True((bool)(await Post(admin, delete, new() { ["excludeOption"] = "" }))["Error"]!);

        var change = fx.Site.Url(Methods + "ScanningServerActions.aspx?action=changeExclusionServers&type=6&target=KIOSK*");
        Assert.Equal("Select at least one scanning server.", (string)(await Post(admin, change, new()))["Emsg"]!);
        Assert.False((bool)(await Post(admin, change, new() { ["servertestserver"] = "on", ["serverotherserver"] = "on", ["commentotherserver"] = "kiosks" }))["Error"]!);
        Assert.Equal("kiosks", fx.Scalar("SELECT Comment FROM TsysDonotscan WHERE AssetName = 'KIOSK*' AND ServerName = 'otherserver'"));
    }

    [Theory]
    [InlineData("4", "10.4.0.300", "IP start is not a valid IPv4 address.")]
    [InlineData("4", "10.4.0.9-10.4.0.1", "IP end must not be lower than IP start.")]
    [InlineData("2", "", "Enter what to exclude.")]
    public async Task BadExclusionIsRefused(string type, string value, string message)
    {
        using var admin = await fx.Admin();
        var reply = await Post(admin, fx.Site.Url(Methods + "ScanningServerActions.aspx?action=acteditexclusion&Servername=testserver"),
            new() { ["ExclusionType"] = type, ["AssetExclusionReason"] = "0", ["IpAddress"] = value, ["domainName"] = value, ["servertestserver"] = "on" });
        Assert.True((bool)reply["Error"]!);
        Assert.Equal(message, (string)reply["Emsg"]!);
    }

    [Fact]
    public async Task OtherReasonNeedsAComment()
    {
        using var admin = await fx.Admin();
        var reply = await Post(admin, fx.Site.Url(Methods + "ScanningServerActions.aspx?action=acteditexclusion&Servername=testserver"),
            new() { ["ExclusionType"] = "2", ["AssetExclusionReason"] = "-1", ["domainName"] = "NOCOMMENT", ["servertestserver"] = "on" });
        Assert.Equal("Enter a comment for the exclusion reason Other.", (string)reply["Emsg"]!);
        Assert.Equal(0L, fx.Scalar("SELECT COUNT(*) FROM tsysDomainExclude WHERE DomainName = 'NOCOMMENT'"));
    }

    [Fact]
    public async Task LdapConfigurationIsAddedEditedTestedAndDeleted()
    {
        using var admin = await fx.Admin();
        var actions = fx.Site.Url(Methods + "LdapConfigurationsActions.aspx?action=addLdapConfig&Servername=testserver");
        Assert.Contains("name=\"serverotherserver\"", await admin.GetStringAsync(actions));
        var add = new Dictionary<string, string>
        {
            ["ldapConfigDns"] = "corp.example", ["ldapConfigNetbios"] = "CORP", ["ldapConfigDescription"] = "head office", ["ldapConfigLdapEnabled"] = "on",
            ["ldapConfigLdapPort"] = "389", ["servertestserver"] = "on", ["editldapid"] = "",
        };
        Assert.False((bool)(await Post(admin, actions, add))["Error"]!);
        Assert.Equal("A configuration for this domain already exists.", (string)(await Post(admin, actions, add))["Emsg"]!);
        var id = fx.Scalar("SELECT LdapId FROM tsysLdapConfigurations WHERE Netbios = 'CORP'")!.ToString()!;

        var edit = fx.Site.Url(Methods + "LdapConfigurationsActions.aspx?action=editLdapConfig&Servername=testserver&ldapid=" + id);
        Assert.Contains("value=\"corp.example\"", await admin.GetStringAsync(edit));
        Assert.False((bool)(await Post(admin, edit, new(add) { ["editldapid"] = id, ["ldapConfigLdapsEnabled"] = "on", ["ldapConfigLdapsPort"] = "3269", ["serverotherserver"] = "on" }))["Error"]!);
        Assert.Equal(3269, Convert.ToInt32(fx.Scalar("SELECT LdapsPort FROM tsysLdapConfigurations WHERE LdapId = " + id)));
        Assert.Equal(2L, fx.Scalar("SELECT COUNT(*) FROM tsysLdapConfigurationServers WHERE LdapId = " + id));

        fx.Site.Sql($"UPDATE tsysLdapConfigurationServers SET LdapStatus = 2, LdapError = 'bind refused', LdapsStatus = 1 WHERE LdapId = {id} AND ServerName = 'testserver'");
        var list = await admin.GetStringAsync(fx.Site.Url(Methods + "LdapConfigurations.aspx?Server=testserver&netbios=cor"));
        Assert.Contains("bind refused", list);
        Assert.Contains("otherserver, testserver", list);
        Assert.DoesNotContain("corp.example", await admin.GetStringAsync(fx.Site.Url(Methods + "LdapConfigurations.aspx?Server=testserver&dns=nomatch")));

        var test = fx.Site.Url(Methods + "LdapConfigurationsActions.aspx?action=testLdapConfig");
        Assert.False((bool)(await Post(admin, test, new() { ["Server"] = "testserver", ["ldapid"] = id }))["Error"]!);
        Assert.Equal(0, Convert.ToInt32(fx.Scalar($"SELECT LdapStatus FROM tsysLdapConfigurationServers WHERE LdapId = {id} AND ServerName = 'testserver'")));

        var delete = fx.Site.Url(Methods + "LdapConfigurationsActions.aspx?action=delLdapConfig&Servername=testserver&ldapid=" + id);
        Assert.False((bool)(await Post(admin, delete, new() { ["delldapid"] = id }))["Error"]!);
        Assert.True((bool)(await Post(admin, delete, new() { ["delldapid"] = id }))["Error"]!);
        Assert.Equal(0L, fx.Scalar("SELECT COUNT(*) FROM tsysLdapConfigurationServers WHERE LdapId = " + id));
    }

    [Theory]
    [InlineData("", "", "The domain DNS name and NetBIOS name are required.")]
    [InlineData("x.example", "NETBIOSNAMETOOLONG", "The domain NetBIOS name can have at most 15 characters.")]
    public async Task BadLdapConfigurationIsRefused(string dns, string netbios, string message)
    {
        using var admin = await fx.Admin();
        var reply = await Post(admin, fx.Site.Url(Methods + "LdapConfigurationsActions.aspx?action=addLdapConfig&Servername=testserver"), new()
            { ["ldapConfigDns"] = dns, ["ldapConfigNetbios"] = netbios, ["ldapConfigLdapEnabled"] = "on", ["ldapConfigLdapPort"] = "389", ["servertestserver"] = "on", ["editldapid"] = "" });
        Assert.Equal(message, (string)reply["Emsg"]!);
    }

    [Fact]
    public async Task LdapConfigurationNeedsAProtocolAndAValidPort()
    {
        using var admin = await fx.Admin();
        var url = fx.Site.Url(Methods + "LdapConfigurationsActions.aspx?action=addLdapConfig&Servername=testserver");
        var form = new Dictionary<string, string> { ["ldapConfigDns"] = "p.example", ["ldapConfigNetbios"] = "P", ["servertestserver"] = "on", ["editldapid"] = "" };
        Assert.Equal("Enable LDAP, LDAPS or both.", (string)(await Post(admin, url, form))["Emsg"]!);
        Assert.Equal("A port must be a number from 1 to 65535.", (string)(await Post(admin, url, new(form) { ["ldapConfigLdapsEnabled"] = "on", ["ldapConfigLdapsPort"] = "70000" }))["Emsg"]!);
    }

    [Fact]
    public async Task ScopeIsSavedOnTheServersRow()
    {
        using var admin = await fx.Admin();
        var save = fx.Site.Url(Methods + "ScanningScope.aspx?action=saveoptions");
        Assert.False((bool)(await Post(admin, save, new() { ["Server"] = "otherserver", ["ScanDisabledComputers"] = "1", ["ScanLastLogon"] = "1", ["RefreshUserDetails"] = "0" }))["Error"]!);
        Assert.Equal(1, Convert.ToInt32(fx.Scalar("SELECT SADDCOMP AND ScanLastLogon AND NOT REFRADUSERS FROM tsysASServers WHERE ServerName = 'otherserver'")));
        var block = await admin.GetStringAsync(fx.Site.Url(Methods + "ScanningScope.aspx?Server=otherserver"));
        Assert.Contains("name=\"ScanLastLogon\" checked=\"checked\"", block);
        Assert.DoesNotContain("name=\"ScanLastLogon\" checked", await admin.GetStringAsync(fx.Site.Url(Methods + "ScanningScope.aspx?Server=testserver")));
        Assert.Equal("Scanning server nosuch was not found.", (string)(await Post(admin, save, new() { ["Server"] = "nosuch", ["ScanLastLogon"] = "1" }))["Emsg"]!);
    }

    [Fact]
    public async Task CredentialsAreAddedListedMappedAndUnassigned()
    {
        using var admin = await fx.Admin();
        var actions = fx.Site.Url("Scanning/Credentials/credentialsactions.aspx?action=addcred");
        Assert.Contains("name=\"login\"", await admin.GetStringAsync(actions));
        Assert.False((bool)(await Post(admin, actions, new() { ["type"] = "1", ["name"] = "domain admin", ["login"] = "CORP\\admin", ["password"] = "" }))["Error"]!);
        Assert.False((bool)(await Post(admin, actions, new() { ["type"] = "4", ["name"] = "esx read", ["login"] = "" }))["Error"]!);
        Assert.Equal(4, Convert.ToInt32(fx.Scalar("SELECT Credtype FROM tsysCredentials WHERE Credname = 'esx read'")));   // the service's VMware
        Assert.Equal(1L, fx.Scalar("SELECT COUNT(*) FROM tsysupdate WHERE Credentials IS NOT NULL"));                         // which it reloads
        var windows = fx.Scalar("SELECT CredID FROM tsysCredentials WHERE Credname = 'domain admin'")!.ToString();
        var vmware = fx.Scalar("SELECT CredID FROM tsysCredentials WHERE Credname = 'esx read'")!.ToString();

        var list = await admin.GetStringAsync(fx.Site.Url("Scanning/Credentials/CurrentCredentials.aspx?page=0&credentialssort=2&credentialsorder=asc"));
        Assert.Contains($"<tr id=\"{windows}\" data-credtype=\"1\">", list);
        Assert.Contains("<span class='rred'>no login assigned</span>", list);                   // esx read has no login
        Assert.Contains("CORP\\admin", await admin.GetStringAsync(fx.Site.Url("Scanning/Credentials/credentialsactions.aspx?action=editcred&id=" + windows)));
        // type 18 is the credential with a certificate thumbprint (the scanning service encrypts those as Credtype = 18): the Microsoft cloud service's form
        fx.Site.Sql("INSERT INTO tsysCredentials (CredID, Credname, Credtype, CertificateThumbprint) VALUES (90, 'cloud app', 18, 'thumb')");
        Assert.Contains("id=\"microsoftcloudserviceAuthType\"", await admin.GetStringAsync(fx.Site.Url("Scanning/Credentials/credentialsactions.aspx?action=editcred&id=90")));

        fx.Site.Sql("INSERT INTO tsysIPScanRanges (Servername, Ipstart, Ipend) VALUES ('testserver', '10.8.0.1', '10.8.0.9')");
        var range = fx.Scalar("SELECT IprangeID FROM tsysIPScanRanges WHERE Ipstart = '10.8.0.1'")!.ToString();
        fx.Site.Sql($"INSERT INTO tsysIPRangeCredentials VALUES ({range}, {windows}, 0), ({range}, {vmware}, 1)");
        var mappings = await admin.GetStringAsync(fx.Site.Url("Scanning/Credentials/CredentialsMappings.aspx?page=0&mappingssort=3&mappingsorder=asc&mappingtypefilter=2"));
        Assert.Contains("10.8.0.1 - 10.8.0.9", mappings);
        Assert.True(mappings.IndexOf("domain admin", StringComparison.Ordinal) < mappings.IndexOf("esx read", StringComparison.Ordinal));   // in priority order
        Assert.Contains("id=\"mapcredentials\"", await admin.GetStringAsync(fx.Site.Url("Scanning/Credentials/Default.aspx")));

        var unassign = fx.Site.Url($"Scanning/Credentials/credentialsactions.aspx?action=DeleteAssignedCred&type=IPRange&id={range}&CredID={vmware}");
        Assert.False((bool)(await Post(admin, unassign, new()))["Error"]!);
        Assert.True((bool)(await Post(admin, unassign, new()))["Error"]!);
        Assert.Equal(1L, fx.Scalar($"SELECT COUNT(*) FROM tsysIPRangeCredentials WHERE IprangeID = {range}"));
    }

    [Fact]
    public async Task CredentialWithASecretOrATakenNameIsRefused()
    {
        using var admin = await fx.Admin();
        var actions = fx.Site.Url("Scanning/Credentials/credentialsactions.aspx?action=addcred");
        // a secret is stored encrypted by the product's hidden encryption: the page takes its failure path and writes nothing
        var secret = await Post(admin, actions, new() { ["type"] = "3", ["name"] = "linux root", ["login"] = "root", ["password"] = "secret" });
        Assert.True((bool)secret["Error"]!);
        Assert.Equal(0L, fx.Scalar("SELECT COUNT(*) FROM tsysCredentials WHERE Credname = 'linux root'"));
        Assert.False((bool)(await Post(admin, actions, new() { ["type"] = "2", ["name"] = "taken" }))["Error"]!);
        var taken = await Post(admin, actions, new() { ["type"] = "2", ["name"] = "taken" });
        Assert.Equal("This credential name is already in use.", (string)taken["Emsg"]!);
        Assert.NotNull(taken["ReturnValues"]!["name"]);                                    // the field the page marks
        Assert.Equal("The allowed max. characters of the name field is 100.", (string)(await Post(admin, actions, new() { ["type"] = "2", ["name"] = new string('n', 101) }))["Emsg"]!);
    }

    [Fact]
    public async Task PreferredDomainControllerEditDialogShowsTheRowOfItsId()
    {
        fx.Site.Sql("INSERT INTO tsysDomainControllers (ServerName, DomainNetbios, DomainControllerDns) VALUES ('testserver', 'CORP', 'dc1.corp.local'), ('testserver', 'LAB', 'dc9.lab.local')");
        var id = fx.Scalar("SELECT DomainControllerID FROM tsysDomainControllers WHERE DomainNetbios = 'LAB'");
        using var admin = await fx.Admin();
        var dialog = await admin.GetStringAsync(fx.Site.Url(Methods + $"ScanningServerActions.aspx?action=EditPreferredDomainController&Servername=testserver&id={id}"));
        Assert.Contains("name=\"netbios\" style=\"width: 200px;\" class=\"stylish required netbios\" value=\"LAB\"", dialog);
        Assert.Contains("name=\"id\" value=\"dc9.lab.local\"", dialog);
    }

    [Fact]
    public async Task ScanNowFlagsTheEnabledTargetsOfItsKindOnly()
    {
        fx.Site.Sql("INSERT INTO tsysIPScanRanges (Servername, Ipstart, Ipend, Enabled) VALUES ('otherserver', '10.6.0.1', '10.6.0.9', 1), ('otherserver', '10.7.0.1', '10.7.0.9', 0); " +
                    "INSERT INTO tsysAssetGroupScan (ServerName, AssetGroupID) VALUES ('otherserver', 1); INSERT INTO tsysAssetGroupScan (ServerName, AssetType) VALUES ('otherserver', -1)");
        using var admin = await fx.Admin();
        Assert.False((bool)(await Post(admin, fx.Site.Url(Methods + "ScanningServerActions.aspx?action=scaniprange&Servername=otherserver"), new()))["Error"]!);
        Assert.False((bool)(await Post(admin, fx.Site.Url(Methods + "ScanningServerActions.aspx?action=scanassetgroup&Servername=otherserver"), new()))["Error"]!);
        Assert.Equal("10.6.0.1", fx.Scalar("SELECT GROUP_CONCAT(Ipstart) FROM tsysIPScanRanges WHERE ScanNow = 1 AND Servername = 'otherserver'"));
        Assert.Equal("1", fx.Scalar("SELECT GROUP_CONCAT(AssetGroupID) FROM tsysAssetGroupScan WHERE ScanNow = 1"));
        Assert.True((bool)(await Post(admin, fx.Site.Url(Methods + "ScanningServerActions.aspx?action=scaniprange&Servername=noserver"), new()))["Error"]!);
        var report = fx.Scalar("SELECT MAX(AssetGroupScanID) FROM tsysAssetGroupScan");                  // a row's link: its type and id
        Assert.False((bool)(await Post(admin, fx.Site.Url(Methods + $"ScanningServerActions.aspx?action=scantargetnow&type=5&UniqueInfo={report}&Servername=otherserver"), new()))["Error"]!);
        Assert.Equal(1L, fx.Scalar($"SELECT COUNT(*) FROM tsysAssetGroupScan WHERE AssetGroupScanID = {report} AND ScanNow = 1"));
        Assert.True((bool)(await Post(admin, fx.Site.Url(Methods + "ScanningServerActions.aspx?action=scantargetnow&type=3&UniqueInfo=999&Servername=otherserver"), new()))["Error"]!);
    }

    [Fact]
    public async Task StatusAnswersEachListedRangeAsTheListWritesIt()
    {
        fx.Site.Sql("INSERT INTO tsysASServers (ServerName, Version) VALUES ('statusserver', '1.0'); " +
                    "INSERT INTO tsysIPScanRanges (Servername, Ipstart, Ipend, ScanNow, ErrorText) VALUES ('statusserver', '10.9.0.1', '10.9.0.5', 1, 'Timeout')");
        using var admin = await fx.Admin();
        var row = JsonNode.Parse(await admin.GetStringAsync(fx.Site.Url(Methods + "ScanningServerActions.aspx?action=scanmethodsstatus&server=statusserver")))!["AddedRows"]!.AsArray().Single()!;
        Assert.Equal(new[] { "3", "10.9.0.1-10.9.0.5", "<span class=\"lastScan\" >In scanning queue</span>", "<span class=\"lastScan\"></span>", "Timeout" },
            row.AsArray().Select(c => (string)c!).ToArray());
    }

    [Fact]
    public async Task PreferredDomainControllersAreAddedEditedAndDeleted()
    {
        using var admin = await fx.Admin();
        var add = await Post(admin, fx.Site.Url(Methods + "ScanningServerActions.aspx?action=AddPreferredDomainController&Servername=otherserver"), new() { ["id"] = "0", ["dns"] = "dc1.ops.local", ["netbios"] = "OPS" });
        var id = (string)add["AddedRows"]![0]![1]!;
        var edit = await Post(admin, fx.Site.Url(Methods + "ScanningServerActions.aspx?action=EditPreferredDomainController&Servername=otherserver"), new() { ["id"] = "dc1.ops.local", ["dns"] = "dc2.ops.local", ["netbios"] = "OPS" });
        Assert.Equal(new[] { id, "dc2.ops.local", "OPS" }, edit["AddedRows"]![0]!.AsArray().Select(c => (string)c!).ToArray());
        Assert.True((bool)(await Post(admin, fx.Site.Url(Methods + "ScanningServerActions.aspx?action=EditPreferredDomainController&Servername=otherserver"), new() { ["id"] = "gone.ops.local", ["dns"] = "x", ["netbios"] = "X" }))["Error"]!);
        var delete = fx.Site.Url(Methods + "ScanningServerActions.aspx?action=delPrefDomainController&servername=otherserver");
        Assert.False((bool)(await Post(admin, delete, new() { ["id"] = id, ["dns"] = "dc2.ops.local", ["netbios"] = "OPS" }))["Error"]!);
        Assert.True((bool)(await Post(admin, delete, new() { ["id"] = id }))["Error"]!);
        Assert.Equal(0L, fx.Scalar("SELECT COUNT(*) FROM tsysDomainControllers WHERE DomainNetbios = 'OPS'"));
    }

    [Fact]
    public async Task ScanningTextIsSummarisedThenQueuedForTheRescanService()
    {
        using var admin = await fx.Admin();
        var text = new Dictionary<string, string> { ["scanningtext"] = "10.8.0.1-10.8.0.3\nprinter1" };
        var summary = await Post(admin, fx.Site.Url(Methods + "ScanningServerActions.aspx?action=batchscanning&scanningserver=otherserver"), text);
        Assert.Equal("10.8.0.1-10.8.0.3 (3 IP addresses)<br />printer1", (string)summary["Emsg"]!);
        Assert.True((bool)(await Post(admin, fx.Site.Url(Methods + "ScanningServerActions.aspx?action=batchscanning"), new() { ["scanningtext"] = "10.8.0.9-10.8.0.1" }))["Error"]!);
        Assert.False((bool)(await Post(admin, fx.Site.Url(Methods + "ScanningServerActions.aspx?action=addtoscanqueue&scanningserver=otherserver&ping=2"), text))["Error"]!);
        Assert.Equal("10.8.0.1-10.8.0.3 4,printer1 4", fx.Scalar("SELECT GROUP_CONCAT(CONCAT(ScanTarget, ' ', Type) ORDER BY ScanQueueID) FROM tsysscanqueue WHERE ServerName = 'otherserver'"));
    }

    [Fact]
    public async Task CredentialsDraggedInAMappingKeepTheirNewOrder()
    {
        fx.Site.Sql("INSERT INTO tsysCredentials (CredID, Credname, Credtype) VALUES (71, 'first', 1), (72, 'second', 1)");
        fx.Site.Sql("INSERT INTO tsysDomainCredentials (Domain, CredID, Priority) VALUES ('SALES', 71, 1), ('SALES', 72, 2)");
        using var admin = await fx.Admin();
        // the sortable list's serialize of its items "1_71", "2_72", dragged into the other order
        var answer = await admin.PostAsync(fx.Site.Url("Scanning/Credentials/credentialsactions.aspx?action=CredDomainPrior&domain=SALES&type=Domain"),
            new StringContent("2[]=72&1[]=71", System.Text.Encoding.ASCII, "application/x-www-form-urlencoded"));
        Assert.Equal(System.Net.HttpStatusCode.OK, answer.StatusCode);
        Assert.Equal("72", fx.Scalar("SELECT GROUP_CONCAT(CredID ORDER BY Priority) FROM tsysDomainCredentials WHERE Domain = 'SALES'")!.ToString()!.Split(',')[0]);
    }
}
