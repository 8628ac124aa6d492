using System.Net;
using MySqlConnector;

namespace WebConsole.Tests;

public class RootPagesFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_w1", true);
    public void Dispose() => Site.Dispose();
}

/// <summary>Batch W1: the scripts and stylesheets served as pages, and the root pages the start page and the top
/// bar reach (tab dialogs, dashboard actions, the user's settings, global actions, info blocks, no-access page).</summary>
public class RootPagesTests(RootPagesFixture fixture) : IClassFixture<RootPagesFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    private async Task<HttpClient> Admin()
    {
        var browser = _site.Browser();
        var answer = await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser");
        Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
        return browser;
    }

    private static async Task<string> Post(HttpClient browser, string url, params (string, string)[] fields)
    {
        var answer = await browser.PostAsync(url, new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))));
        return await answer.Content.ReadAsStringAsync();
    }

    private object? Scalar(string sql)
    {
        using var conn = new MySqlConnection($"Server=127.0.0.1;Port=3306;Database={_site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        using var cmd = new MySqlCommand(sql, conn);
        return cmd.ExecuteScalar();
    }

    [Theory]
    [InlineData("css/style.aspx", "text/css", "body")]
    [InlineData("css/main.master.css.aspx", "text/css", "95px")] // the menu height written into the sheet
    [InlineData("css/helpdesk.master.css.aspx", "text/css", "{")]
    [InlineData("css/ticket.css.aspx", "text/css", "{")]
    [InlineData("js/main.master.js.aspx", "text/javascript", "/WebrolesChanges.aspx")]
    [InlineData("js/Tickets.js.aspx?otheragentstates=0", "text/javascript", "function")]
    [InlineData("js/FirstRun.js.aspx", "text/javascript", "savecloudconfig&type=1")]
    public async Task Scripts_and_stylesheets_come_back_as_their_kind(string page, string contentType, string part)
    {
        using var browser = await Admin();
        var answer = await browser.GetAsync(_site.Url(page));
        var body = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, body);
        Assert.Equal(contentType, answer.Content.Headers.ContentType!.MediaType);
        Assert.Contains(part, body);
    }

    [Fact]
    public async Task A_tab_is_added_renamed_and_refused_without_a_name_or_a_login()
    {
        using var browser = await Admin();
        var dialog = await browser.GetStringAsync(_site.Url("AddTabs.aspx"));
        Assert.Contains("name=\"txtTabs\"", dialog);
        Assert.Contains("Shared Tab", dialog); // the admin may make shared tabs

        var added = await Post(browser, _site.Url("AddTabs.aspx"), ("txtTabs", "Servers"));
        var id = System.Text.Json.JsonDocument.Parse(added).RootElement.GetProperty("Emsg").GetString();
        Assert.Equal("Servers", Scalar($"SELECT TabName FROM tsysTabs WHERE tabid = {id} AND GlobalTabs = 0"));
        Assert.Contains("value=\"Servers\"", await browser.GetStringAsync(_site.Url($"EditTab.aspx?tabID={id}")));

        Assert.Equal("{\"Error\":false,\"Emsg\":\"" + id + "\"}", await Post(browser, _site.Url("EditTab.aspx"), ("txtTabs", "Server room"), ("txtTabID", id!)));
        Assert.Equal("Server room", Scalar($"SELECT TabName FROM tsysTabs WHERE tabid = {id}"));

        Assert.Equal("{\"Error\":true,\"Emsg\":\"Tab name not filled in\"}", await Post(browser, _site.Url("AddTabs.aspx"), ("txtTabs", " ")));
        Assert.Equal("{\"Error\":true,\"Emsg\":\"Tab not found\"}", await Post(browser, _site.Url("EditTab.aspx?tabID=9999"), ("txtTabs", "x")));
        using var stranger = _site.Browser();
        Assert.Equal("{\"Error\":true,\"Emsg\":\"Not logged in\"}", await Post(stranger, _site.Url("AddTabs.aspx"), ("txtTabs", "x")));
    }

    [Fact]
    public async Task Dashboard_widgets_are_placed_moved_and_removed_and_the_last_tab_stays()
    {
        using var browser = await Admin();
        _site.Sql("INSERT INTO tsysWidgets (Controlname, Icon, Url) VALUES ('Queue', 'images/q.png', 'widgets/queue.aspx')");
        var widget = Scalar("SELECT MAX(ControlID) FROM tsysWidgets");
        var tab = await Post(browser, _site.Url("AddTabs.aspx"), ("txtTabs", "Widgets"));
        var tabId = System.Text.Json.JsonDocument.Parse(tab).RootElement.GetProperty("Emsg").GetString();

        var placed = await Post(browser, _site.Url("WidgetHandler.ashx"), ("MethodName", "GetWidgets"), ("ID", widget!.ToString()!), ("column", "2"), ("tabID", tabId!));
        var parts = placed.Split('|');
        Assert.Equal(new[] { "Queue", "images/q.png", "true", "/widgets/queue.aspx" }, parts[1..]);
        Assert.Equal("error", await Post(browser, _site.Url("WidgetHandler.ashx"), ("MethodName", "GetWidgets"), ("ID", "9999"), ("column", "1"), ("tabID", tabId!)));

        await Post(browser, _site.Url("WidgetHandler.ashx"), ("MethodName", "Sort"), ("ID", parts[0]), ("row", "4"), ("column", "3"));
        Assert.Equal("3/4", Scalar($"SELECT CONCAT(ColumnID, '/', RowID) FROM tsysTabControls WHERE ID = {parts[0]}"));
        await Post(browser, _site.Url("WidgetHandler.ashx"), ("MethodName", "DeleteWidgets"), ("ID", parts[0]));
        Assert.Equal(0L, Scalar($"SELECT COUNT(*) FROM tsysTabControls WHERE ID = {parts[0]}"));

        Assert.Equal("{\"Error\":true,\"Emsg\":\"Tab not found\"}", await Post(browser, _site.Url("WidgetHandler.ashx"), ("MethodName", "ChangeTabOrder"), ("order", tabId + ",x")));
        var left = await Post(browser, _site.Url("WidgetHandler.ashx"), ("MethodName", "DeleteTabs"), ("ID", tabId!));
        Assert.NotEqual("0", left);
        Assert.Equal(0L, Scalar($"SELECT COUNT(*) FROM tsysTabs WHERE tabid = {tabId}"));
    }

    [Fact]
    public async Task User_settings_show_and_save_the_users_date_format_and_language()
    {
        _site.Sql("REPLACE INTO tsysTranslations (Language, TextKey, Translation) VALUES (1, 'Confirmation', 'Bevestiging')");
        using var browser = await Admin();
        var panel = await browser.GetStringAsync(_site.Url("usersettings.aspx"));
        Assert.Contains("<option value=\"1\" selected=\"selected\">yyyy-MM-dd", panel);

        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Post(browser, _site.Url("usersettings.aspx?action=datelang"),
            ("dateformat", "4"), ("language", "1"), ("firstdayoftheweek", "1"), ("sortascending", "1"), ("ticketssort", "21")));
        Assert.Equal("dd/MM/yyyy|1|1|21", Scalar("SELECT CONCAT(dateformat, '|', language, '|', firstdayofweek, '|', ticketssort) FROM htblusers WHERE username = 'Unauthenticated'"));
        panel = await browser.GetStringAsync(_site.Url("usersettings.aspx"));
        Assert.Contains("<option value=\"4\" selected=\"selected\">dd/MM/yyyy", panel);
        // the scripts the pages load write the signed-in user's date format and language
        Assert.Contains("dateFormat: 'dd/mm/yy'", await browser.GetStringAsync(_site.Url("js/helpdesk.master.js.aspx")));
        Assert.Contains("Bevestiging", await browser.GetStringAsync(_site.Url("js/ConfigTable.js.aspx")));

        Assert.Equal("{\"Error\":true,\"Emsg\":\"Invalid date format or language\"}",
            await Post(browser, _site.Url("usersettings.aspx?action=datelang"), ("dateformat", "99"), ("language", "1")));
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Post(browser, _site.Url("usersettings.aspx?action=agentmails"), ("darkmode", "on")));
        Assert.Equal(1, Convert.ToInt32(Scalar("SELECT darkmode FROM htblusers WHERE username = 'Unauthenticated'")));
    }

    [Fact]
    public async Task User_settings_show_an_agent_its_options()
    {
        _site.Sql("INSERT INTO htblagents (userid, active) SELECT userid, 1 FROM htblusers WHERE username = 'Unauthenticated'");
        try
        {
            using var browser = await Admin();   // signed in as an agent
            var answer = await browser.GetAsync(_site.Url("usersettings.aspx"));
            var panel = await answer.Content.ReadAsStringAsync();
            Assert.True(answer.StatusCode == HttpStatusCode.OK, panel);
            Assert.Contains("id=\"agentoptionstbl\"", panel);
            Assert.Contains("id=\"changefooter\"", panel);                  // htblsettings.personalfooter of a fresh install
        }
        finally { _site.Sql("DELETE FROM htblagents"); }
    }

    [Fact]
    public async Task An_info_block_shows_until_the_user_closes_it()
    {
        _site.Sql("INSERT INTO tsysInfoBlocks (InfoBlockId, Title, Description, Color) VALUES (7, 'Scan your network', 'Add a target under {0}Scanning.', '#3c8dbc')");
        using var browser = await Admin();
        var block = await browser.GetStringAsync(_site.Url("InfoBlock.aspx?id=7&element=ib7"));
        Assert.Contains("Add a target under /Scanning.", block);
        Assert.Contains("data-infoblockid=\"7\"", block); // not static: it can be dismissed

        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Post(browser, _site.Url("GlobalActions.aspx?action=closeinfoblock"), ("infoblockid", "7"), ("global", "0")));
        Assert.DoesNotContain("infoBlock", await browser.GetStringAsync(_site.Url("InfoBlock.aspx?id=7")));
        Assert.Equal("{\"Error\":true,\"Emsg\":\"Unknown info block\"}", await Post(browser, _site.Url("GlobalActions.aspx?action=closeinfoblock"), ("infoblockid", "")));
        Assert.Equal("{\"Error\":true,\"Emsg\":\"Unknown action\"}", await Post(browser, _site.Url("GlobalActions.aspx?action=nosuch")));
        using var stranger = _site.Browser();
        Assert.Equal("{\"Error\":true,\"Emsg\":\"Not logged in\"}", await Post(stranger, _site.Url("GlobalActions.aspx?action=hidelicensewarning")));
    }

    [Fact]
    public async Task No_access_page_names_the_missing_permission_and_offers_the_way_back_to_who_may_go()
    {
        using var browser = await Admin();
        var page = await browser.GetStringAsync(_site.Url("noaccess.aspx?permission=Configuration"));
        Assert.Contains("You are missing the following permission:", page);
        Assert.Contains("Configuration", page[page.IndexOf("You are missing", StringComparison.Ordinal)..]);
        Assert.Contains("Redirect me", page);
        using var stranger = _site.Browser();
        Assert.DoesNotContain("Redirect me", await stranger.GetStringAsync(_site.Url("noaccess.aspx")));
    }

    [Theory]
    [InlineData("goto.aspx?page=usersettings.aspx", "/usersettings.aspx")]
    [InlineData("report.aspx?det=web50os&title=OS", "/Report/report.aspx?det=web50os&title=OS")]
    [InlineData("goto.aspx?page=http://elsewhere.invalid/x", "/Default.aspx")]
    [InlineData("goto.aspx?s=7&t=1&l=WS-ALPHA", "/asset.aspx?AssetID=7")]                             // a quick search hit
    [InlineData("goto.aspx?q=WS+AL&item=quicksearch&t=&i=&s=&l=&e=", "/quicksearch.aspx?q=WS+AL")]     // the top bar's search, nothing picked
    public async Task Goto_stays_within_the_console_and_old_report_links_and_searches_go_on(string page, string location)
    {
        using var browser = await Admin();
        var answer = await browser.GetAsync(_site.Url(page));
        Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
        Assert.Equal(location, answer.Headers.Location!.OriginalString);
    }

    [Fact]
    public async Task Csp_reports_go_to_the_log_and_the_licence_overlay_knows_the_users_rights()
    {
        using var browser = await Admin();
        var marker = Guid.NewGuid().ToString("N");
        var report = new StringContent("{\"csp-report\":{\"blocked-uri\":\"" + marker + "\"}}", System.Text.Encoding.UTF8, "application/csp-report");
        Assert.Equal(HttpStatusCode.NoContent, (await browser.PostAsync(_site.Url("CspReport.ashx"), report)).StatusCode);
        Assert.Equal(HttpStatusCode.MethodNotAllowed, (await browser.GetAsync(_site.Url("CspReport.ashx"))).StatusCode);
        using (var log = new StreamReader(new FileStream(_site.LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            Assert.Contains(marker, await log.ReadToEndAsync()); // the file of site/Website/Log4Net.config

        Assert.Contains("var hasRights = '1';", await browser.GetStringAsync(_site.Url("EmailCapture.aspx"))); // the admin may change the key
    }

    [Fact]
    public async Task The_update_check_stamps_its_time_and_tells_the_scanning_service_to_reload_the_licence_file()
    {
        using var browser = await Admin();
        Assert.Equal(HttpStatusCode.OK, (await browser.GetAsync(_site.Url("Upgrade.aspx?action=lastupdatecheck"))).StatusCode);
        Assert.IsType<DateTime>(Scalar("SELECT LastUpdateCheck FROM tsysconfig"));
        Assert.IsType<DateTime>(Scalar("SELECT LicenseFile FROM tsysupdate"));
        using var stranger = _site.Browser();
        Assert.Equal(HttpStatusCode.Found, (await stranger.GetAsync(_site.Url("Upgrade.aspx?action=lastupdatecheck"))).StatusCode);
    }

    [Fact]
    public async Task An_old_internet_explorer_is_sent_to_the_browser_not_supported_page()
    {
        using var browser = _site.Browser();
        browser.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1)");
        var answer = await browser.GetAsync(_site.Url("login.aspx"));
        Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
        Assert.Equal("/BrowserNotSupported.aspx", answer.Headers.Location!.OriginalString);
        Assert.Contains("<title>Miletra - Browser not supported</title>", await browser.GetStringAsync(_site.Url("BrowserNotSupported.aspx")));
    }

    [Fact]
    public async Task Viewing_the_web_role_changes_clears_their_notice()
    {
        _site.Sql("UPDATE tsysconfig SET showrolechanges = 1");
        using var browser = await Admin();
        Assert.Equal(HttpStatusCode.OK, (await browser.GetAsync(_site.Url("WebrolesChanges.aspx"))).StatusCode);
        Assert.Equal(0, Convert.ToInt32(Scalar("SELECT showrolechanges FROM tsysconfig")));
    }
}
