using System.Net;
using System.Text.RegularExpressions;

namespace WebConsole.Tests;

public class ConfigurationAPagesFixture : IDisposable
{
    // a second scanning server (the privacy options offer a choice of the gathering server only when there are several) and a
    // licence key the site loads at start: no key can be validated here, so it must not pass
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr9", true,
        "INSERT INTO tsysASServers (ServerName, Version) VALUES ('second', '2.0'); INSERT INTO siteconfiguration (licensekey) VALUES ('ABCD-EFGH-IJKL-MNOP')");
    public void Dispose() => Site.Dispose();
}

/// <summary>Configuration A pages (WR-9) as the built-in admin uses them: licence overview, database server, user pages, web users,
/// privacy options.</summary>
public class ConfigurationAPagesTests(ConfigurationAPagesFixture fixture) : IClassFixture<ConfigurationAPagesFixture>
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

    private static string Text(string html) => Regex.Replace(Regex.Replace(html, "<script.*?</script>|<[^>]+>", " ", RegexOptions.Singleline), @"\s+", " ");

    private Task<HttpResponseMessage> Post(HttpClient browser, string page, Dictionary<string, string> form) =>
        browser.PostAsync(_site.Url(page), new FormUrlEncodedContent(form));

    [Fact]
    public async Task Licence_overview_shows_a_stored_key_as_not_accepted_and_the_servers()
    {
        using var browser = await Admin();
        var page = Text(await Ok(await browser.GetAsync(_site.Url("configuration/Default.aspx"))));
        Assert.Contains("Currently using: Unknown", page);
        Assert.Contains("Limited to 100 assets because your key is unauthorized", page);
        Assert.DoesNotContain("Unlimited assets", page);
        Assert.Contains("testserver 1.0", page);
        Assert.Contains("second 2.0", page);
    }

    [Fact]
    public async Task Database_page_reads_the_database_lists_table_sizes_and_stores_the_log_shrink_switch()
    {
        using var browser = await Admin();
        var page = Text(await Ok(await browser.GetAsync(_site.Url("Configuration/DatabaseOptions/"))));
        Assert.Contains("Database: " + _site.Database, page);
        Assert.Contains("Schema Version: 1500", page);
        Assert.Contains("<td>tblassets</td>", (await Ok(await browser.GetAsync(_site.Url("configuration/DatabaseOptions/options.aspx?action=getsizes")))).ToLowerInvariant());

        const string options = "configuration/DatabaseOptions/Options.aspx?action=shrinkLog";
        Assert.Contains("\"Error\":true", await Ok(await Post(browser, options, new() { ["shrink"] = "sometimes" })));
        Assert.Contains("id=\"ShrinkLog\" checked", await Ok(await browser.GetAsync(_site.Url("configuration/DatabaseOptions/Default.aspx"))));
        Assert.Contains("{\"Error\":false}", await Ok(await Post(browser, options, new() { ["shrink"] = "false" })));
        Assert.DoesNotContain("id=\"ShrinkLog\" checked", await Ok(await browser.GetAsync(_site.Url("configuration/DatabaseOptions/Default.aspx"))));
    }

    [Fact]
    public async Task Allowed_administrators_are_added_edited_listed_and_removed()
    {
        using var browser = await Admin();
        const string actions = "configuration/UserPages/UserpagesActions.aspx";
        Assert.Contains("{\"Error\":false}", await Ok(await Post(browser, actions + "?action=actallowedadminadd&id=0", new() { ["Domain"] = "CORP", ["AdminName"] = "alice" })));
        Assert.Contains("{\"Error\":false}", await Ok(await Post(browser, actions + "?action=actallowedadminadd&id=0", new() { ["Domain"] = "LAB", ["AdminName"] = "bob" })));
        // the same administrator twice, and a form without a domain, are refused
        Assert.Contains("\"Error\":true", await Ok(await Post(browser, actions + "?action=actallowedadminadd&id=0", new() { ["Domain"] = "CORP", ["AdminName"] = "alice" })));
        Assert.Contains("\"Error\":true", await Ok(await Post(browser, actions + "?action=actallowedadminadd&id=0", new() { ["Domain"] = "", ["AdminName"] = "x" })));

        var list = await Ok(await browser.GetAsync(_site.Url(actions + "?action=getallowedadmins&sort=3&order=desc&dom=&name=")));
        var names = Regex.Matches(list, "axis=\"AdminName\" class=\"lock\">([^<]*)").Select(m => m.Groups[1].Value).ToList();
        Assert.Equal(new[] { "bob", "alice" }, names);
        Assert.Contains("id=\"adminscount\" value=\"2\"", list);
        var bob = Regex.Match(list, "axis=\"ID\" class=\"dummy lock\">(\\d+)</td>\\s*<td axis=\"Domain\" class=\"lock\">LAB").Groups[1].Value;

        Assert.Contains("value=\"LAB\"", await Ok(await browser.GetAsync(_site.Url(actions + "?action=actallowedadminadd&id=" + bob))));
        await Ok(await Post(browser, actions + "?action=actallowedadminadd&id=" + bob, new() { ["Domain"] = "LAB", ["AdminName"] = "carol" }));
        var filtered = await Ok(await browser.GetAsync(_site.Url(actions + "?action=getallowedadmins&dom=LA")));
        Assert.Contains(">carol<", filtered);
        Assert.DoesNotContain(">alice<", filtered);

        await Ok(await Post(browser, actions + "?action=deladmin", new() { ["IDdom"] = bob }));
        var page = await Ok(await browser.GetAsync(_site.Url("configuration/UserPages/Default.aspx")));
        Assert.Contains(">alice<", page);
        Assert.DoesNotContain(">carol<", page);
    }

    [Fact]
    public async Task User_actions_are_added_edited_and_removed_through_the_config_table()
    {
        using var browser = await Admin();
        const string actions = "configuration/UserPages/UserpagesActions.aspx";
        Assert.Contains("AddedRows", await Ok(await Post(browser, actions + "?action=adduseraction", new() { ["Description"] = "Ping", ["aAction"] = "ping {computer}", ["Sortorder"] = "1", ["Enabled"] = "on" })));
        Assert.Contains("AddedRows", await Ok(await Post(browser, actions + "?action=adduseraction", new() { ["Description"] = "Remote desktop", ["aAction"] = "mstsc {computer}", ["Sortorder"] = "2" })));
        Assert.Contains("\"Error\":true", await Ok(await Post(browser, actions + "?action=adduseraction", new() { ["Description"] = "Ping", ["aAction"] = "x", ["Sortorder"] = "3" })));
        Assert.Contains("\"Error\":true", await Ok(await Post(browser, actions + "?action=adduseraction", new() { ["Description"] = "Bad", ["Sortorder"] = "first" })));

        // an edited cell (the sort order) and a check box of the row named Ping
        Assert.Equal("5", await Ok(await Post(browser, actions, new() { ["action"] = "editTsysuseractions", ["Description"] = "Ping", ["aAction"] = "ping {computer}", ["originalvalue"] = "1", ["value"] = "5" })));
        Assert.Contains("\"Error\":true", await Ok(await Post(browser, actions, new() { ["action"] = "editTsysuseractions", ["Description"] = "Ping", ["aAction"] = "ping {computer}", ["originalvalue"] = "5", ["value"] = "later" })));
        await Ok(await Post(browser, actions, new() { ["action"] = "CHKeditTsysuseractions", ["Description"] = "Ping", ["aAction"] = "ping {computer}", ["Sortorder"] = "5", ["confirmation"] = "1" }));
        await Ok(await Post(browser, actions, new() { ["action"] = "delTsysuseractions", ["Description"] = "Remote desktop", ["aAction"] = "mstsc {computer}", ["Sortorder"] = "2" }));

        var page = await Ok(await browser.GetAsync(_site.Url("configuration/UserPages/Default.aspx")));
        var row = Regex.Match(page, "axis=\"Description\">Ping</td>.*?</tr>", RegexOptions.Singleline).Value;
        Assert.Contains("axis=\"Sortorder\">5</td>", row);
        Assert.Contains("title=\"confirmation\" type=\"checkbox\" checked='checked'", row);
        Assert.DoesNotContain("Remote desktop", page);
    }

    [Fact]
    public async Task Web_users_dialogs_and_the_signed_in_session_list()
    {
        using var browser = await Admin();
        Assert.Contains("id=\"groupname\"", await Ok(await browser.GetAsync(_site.Url("configuration/WebUsers/WebUserActions.aspx?action=addGroup"))));
        Assert.Contains("id=\"customgroup\"", await Ok(await browser.GetAsync(_site.Url("configuration/WebUsers/WebUserActions.aspx?action=addcustomgroup"))));
        // the page itself embeds configuration/WebsiteAccessGroups.aspx (WR-7): it renders once that page is served
        var answer = await browser.GetAsync(_site.Url("configuration/WebUsers/Default.aspx"));
        if (File.Exists(Path.Combine(ConsoleSite.Repo, "site/Website/configuration/WebsiteAccessGroups.aspx")))
            Assert.Contains("Built-in Admin", Text(await Ok(answer)));
    }

    [Fact]
    public async Task Web_users_page_stores_the_login_layout_the_login_page_shows_the_banner_and_https_a_height_that_is_no_number_is_refused()
    {
        using var browser = await Admin();
        async Task<string> Post(string action, Dictionary<string, string> form) =>
            await Ok(await browser.PostAsync(_site.Url("configuration/WebUsers/WebUserActions.aspx?action=" + action), new FormUrlEncodedContent(form)));
        await Post("loginlayout", new() { ["name"] = "showloginfooter", ["value"] = "1" });
        var layout = await Post("loginlayout", new() { ["name"] = "loginfootertext", ["value"] = "Corp IT" });
        Assert.Contains(",\"Corp IT\",\"#000000\",\"30\",", layout);             // the preview row: footer text, its colour, height
        Assert.Contains("\"Error\":true", await Post("loginlayout", new() { ["name"] = "loginfooterheight", ["value"] = "tall" }));
        Assert.Contains("{\"Error\":false}", await Post("setbanner", new() { ["showbanner"] = "1", ["banner"] = "notice.html" }));
        await Post("toggleHttps&value=true", new());
        using (var db = new MySqlConnector.MySqlConnection($"Server=127.0.0.1;Port=3306;Database={_site.Database};User ID=miletra;Password=miletra"))
        {
            db.Open();
            Assert.Equal(1, Convert.ToInt32(new MySqlConnector.MySqlCommand("SELECT ForceHttps FROM TsysConfig", db).ExecuteScalar()));
        }
        await Post("toggleHttps&value=false", new());

        Assert.Contains("window.banner = 'notice.html'", await Ok(await browser.GetAsync(_site.Url("configuration/WebUsers/Default.aspx"))));
        Assert.Contains("Corp IT", await Ok(await _site.Browser().GetAsync(_site.Url("login.aspx"))));
    }

    [Fact]
    public async Task Website_access_is_given_to_a_custom_group_and_to_groups_picked_in_the_dialog_and_cleared_nothing_picked_is_refused()
    {
        using var browser = await Admin();
        const string actions = "configuration/WebUsers/WebUserActions.aspx?action=";
        _site.Sql("INSERT INTO tsysWebsiteAdGroups (GroupName, FoundDuringLastScan) VALUES ('LAB\\\\Sales', 1)");
        Assert.Equal("{\"Error\":false}", await Ok(await Post(browser, actions + "addcustomgroup", new() { ["customgroup"] = "LAB\\Auditors" })));
        var dialog = await Ok(await browser.GetAsync(_site.Url(actions + "changewebsiteaccess&includewebsiteaccess=0")));
        var sales = Regex.Match(dialog, "data-groupid=\"(\\d+)\">(?:(?!</tr>).)*LAB\\\\Sales", RegexOptions.Singleline).Groups[1].Value;
        Assert.Contains("\"Error\":true", await Ok(await Post(browser, actions + "changewebsiteaccess", new() { ["selectedAccesGroups"] = "" })));
        await Ok(await Post(browser, actions + "changewebsiteaccess", new() { ["selectedAccesGroups"] = sales }));
        var list = await Ok(await browser.GetAsync(_site.Url("configuration/WebsiteAccessGroups.aspx?includewebsiteaccess=1")));
        Assert.Contains("title=\"LAB\\Auditors\"", list);
        Assert.Contains("title=\"LAB\\Sales\"", list);
        await Ok(await Post(browser, actions + "clearwebsiteaccess", new() { ["groups"] = sales }));
        Assert.DoesNotContain("LAB\\Sales", await Ok(await browser.GetAsync(_site.Url("configuration/WebsiteAccessGroups.aspx?includewebsiteaccess=1"))));
        await Ok(await Post(browser, actions + "clearwebsiteaccess", new()));
        Assert.Contains("Access to everyone", await Ok(await browser.GetAsync(_site.Url("configuration/WebsiteAccessGroups.aspx?includewebsiteaccess=1"))));
    }

    [Fact]
    public async Task Privacy_options_store_the_metrics_switch_and_a_registered_gathering_server_only()
    {
        using var browser = await Admin();
        const string actions = "configuration/PrivacyOptions/PrivacyConfigurationActions.aspx";
        Assert.Contains("{\"Error\":false}", await Ok(await Post(browser, actions + "?action=changeallowAMFlag", new() { ["allowsAdvancedMetrics"] = "true" })));
        Assert.Contains("{\"Error\":false}", await Ok(await Post(browser, actions + "?action=changescanserver", new() { ["serverName"] = "second" })));
        Assert.Contains("\"Error\":true", await Ok(await Post(browser, actions + "?action=changescanserver", new() { ["serverName"] = "nosuchserver" })));
        Assert.Contains("\"Error\":true", await Ok(await Post(browser, actions + "?action=changeallowAMFlag", new() { })));
        Assert.Equal("{\"Error\":false,\"AddedRows\":[\"[]\"]}", await Ok(await browser.GetAsync(_site.Url(actions + "?action=getlastsentmetrics"))));

        var page = await Ok(await browser.GetAsync(_site.Url("configuration/PrivacyOptions/Default.aspx")));
        Assert.Contains("id=\"enableAdvancedMetrics\" checked=\"checked\"", page);
        Assert.Contains("<option value=\"second\" selected=\"selected\"", page);
        Assert.Contains("<option value=\"testserver\" >", page);
    }
    [Fact]
    public async Task Asset_types_and_snmp_oids_are_mapped_through_the_asset_mapping_page()
    {
        using var browser = await Admin();
        const string actions = "Configuration/AssetMapping/AssetMappingActions.aspx";
        var added = await Ok(await Post(browser, actions + "?action=addassettype", new() { ["name"] = "Camera", ["icon10"] = "c10.png", ["icon16"] = "c16.png", ["icon48"] = "c48.png" }));
        var camera = System.Text.Json.JsonDocument.Parse(added).RootElement.GetProperty("AddedRows")[0][1].GetString()!;
        Assert.True(int.Parse(camera) >= 900, added);
        Assert.Contains("\"Error\":true", await Ok(await Post(browser, actions + "?action=addassettype", new() { ["name"] = "Camera" })));
        Assert.Equal("IP camera", await Ok(await Post(browser, actions, new() { ["action"] = "edittsysassettypes", ["row_id"] = camera, ["AssetTypeIcon10"] = "c10.png", ["AssetTypeIcon16"] = "c16.png", ["AssetTypeIcon48"] = "c48.png", ["value"] = "IP camera" })));
        Assert.Contains("\"Error\":true", await Ok(await Post(browser, actions, new() { ["action"] = "removeassettype", ["AssetType"] = "1" })));
        Assert.Contains("[\"IP camera\"," + camera + "]", await Ok(await browser.GetAsync(_site.Url("Configuration/AssetMapping/getJson.aspx?action=getassettypes"))));

        Assert.Contains("{\"Error\":false}", await Ok(await Post(browser, actions + "?action=adddevice", new() { ["OID"] = "1.3.6.1.4.1.9.1.1", ["assetType"] = "2", ["model"] = "Catalyst", ["manufacturer"] = "Cisco" })));
        Assert.Contains("{\"Error\":false}", await Ok(await Post(browser, actions + "?action=adddevice", new() { ["OID"] = "1.3.6.1.4.1.11.2", ["assetType"] = camera, ["allowOverwrite"] = "on" })));
        Assert.Contains("\"Error\":true", await Ok(await Post(browser, actions + "?action=adddevice", new() { ["OID"] = "1.3.6.1.4.1.11.2", ["assetType"] = "1" })));
        Assert.Contains("\"Error\":true", await Ok(await Post(browser, actions + "?action=adddevice", new() { ["OID"] = "1.2.3", ["assetType"] = "555" })));
        await Ok(await Post(browser, actions + "?action=SaveAsset", new() { ["row_id"] = "1.3.6.1.4.1.9.1.1", ["changedField"] = "model", ["value"] = "Catalyst 9300" }));
        Assert.Contains("\"Error\":true", await Ok(await Post(browser, actions + "?action=SelectDevice&id=1.3.6.1.4.1.9.1.1&val=555", new())));
        await Ok(await Post(browser, actions + "?action=removesnmp&id=1.3.6.1.4.1.11.2", new()));

        var page = await Ok(await browser.GetAsync(_site.Url(actions + "?action=getassetmapping&sEcho=1&iDisplayStart=0&iDisplayLength=40&sSearch_3=cis")));
        var rows = System.Text.Json.JsonDocument.Parse(page).RootElement;
        Assert.Equal(1, rows.GetProperty("iTotalRecords").GetInt32());
        Assert.Equal("1.3.6.1.4.1.9.1.1", rows.GetProperty("aaData")[0].GetProperty("DT_RowId").GetString());
        Assert.Equal("Catalyst 9300", rows.GetProperty("aaData")[0].GetProperty("2").GetString());
        Assert.Contains(">IP camera</td>", await Ok(await browser.GetAsync(_site.Url("Configuration/AssetMapping/Default.aspx"))));
    }

    [Fact]
    public async Task News_page_items_are_added_refused_edited_moved_and_listed_in_their_order()
    {
        using var browser = await Admin();
        const string actions = "configuration/MainPage/MainPageActions.aspx?action=";
        async Task<string> Act(string action, params (string, string)[] fields) =>
            await Ok(await Post(browser, actions + action, fields.ToDictionary(f => f.Item1, f => f.Item2)));
        Assert.Contains("name=\"description\"", await Ok(await browser.GetAsync(_site.Url(actions + "addnews"))));
        Assert.Contains("\"Error\":false", await Act("addnews", ("type", "2"), ("description", "Mail down"), ("enabled", "on")));
        Assert.Contains("\"Error\":false", await Act("addnews", ("type", "4"), ("description", "New printer"), ("text", "3rd floor")));
        Assert.Contains("Choose a type", await Act("addnews", ("type", "3"), ("description", "x")));
        Assert.Contains("Please enter a description", await Act("addnews", ("type", "4"), ("description", " ")));
        var page = await Ok(await browser.GetAsync(_site.Url("configuration/MainPage/")));
        var printer = Regex.Match(page, "data-newsid=\"(\\d+)\">\\s*<td>Information</td>").Groups[1].Value;
        Assert.Contains("does not exist", await Act("editnews&id=999999", ("type", "1"), ("description", "x")));
        Assert.Equal("text/plain", (await Post(browser, actions + "deletenews&id=999999", new())).Content.Headers.ContentType?.MediaType); // the page JSON.parses it
        await Act("editnews&id=" + printer, ("type", "1"), ("description", "Printer broken"), ("text", "3rd floor"), ("enabled", "on"));
        await Act("sortnews&direction=up&id=" + printer);
        Assert.Contains(">3rd floor</textarea>", await Ok(await browser.GetAsync(_site.Url(actions + "editnews&id=" + printer))));
        page = Text(await Ok(await browser.GetAsync(_site.Url("configuration/MainPage/"))));
        Assert.Contains("Error Printer broken Yes Up Down Edit Delete Warning Mail down Yes", page);
    }

    [Fact]
    public async Task Server_options_store_the_servers_settings_from_the_posted_form_and_refuse_a_bad_number_or_a_new_proxy_password()
    {
        using var browser = await Admin();
        const string url = "configuration/ServerOptions/Default.aspx?server=testserver";
        var page = await Ok(await browser.GetAsync(_site.Url(url)));
        Assert.Contains("Asset Cleanup Options", page);
        var prefix = Regex.Match(page, "name=\"([^\"]*\\$)NACOMP\"").Groups[1].Value;
        Dictionary<string, string> Form(params (string, string)[] fields) => fields.ToDictionary(f => prefix + f.Item1, f => f.Item2);
        await Ok(await Post(browser, url, Form(("NACOMP", "on"), ("NACOMPDAYS", "30"), ("MAKEACTIVE", "on"), ("DELSCCMCOMPDAYS", "90"), ("proxyName", "proxy.local"), ("proxyPassword", "*****"),
            ("chkscanevinformation", "on"), ("fallbackScanning", "on"), ("RMADUSER", "on"))));
        Assert.Equal(HttpStatusCode.BadRequest, (await Post(browser, url, Form(("NACOMPDAYS", "abc")))).StatusCode);
        Assert.Equal(HttpStatusCode.BadRequest, (await Post(browser, url, Form(("NACOMPDAYS", "3"), ("proxyPassword", "secret")))).StatusCode);

        page = await Ok(await browser.GetAsync(_site.Url(url)));
        Assert.Matches("name=\"[^\"]*\\$NACOMP\" checked=\"checked\"", page);
        Assert.Matches("name=\"[^\"]*\\$DELCOMP\" />", page);
        Assert.Matches("value=\"30\"[^>]*name=\"[^\"]*\\$NACOMPDAYS\"", page);
        Assert.Matches("value=\"90\"[^>]*name=\"[^\"]*\\$DELSCCMCOMPDAYS\"", page);
        Assert.Matches("value=\"proxy.local\"[^>]*name=\"[^\"]*\\$proxyName\"", page);
        // the boxes whose columns the scanning service reads under other names (EVinfo, DoFallbackScanning) or their own (RMADUSER)
        foreach (var box in new[] { "chkscanevinformation", "fallbackScanning", "RMADUSER" }) Assert.Matches($"name=\"[^\"]*\\${box}\" checked=\"checked\"", page);
    }
}
