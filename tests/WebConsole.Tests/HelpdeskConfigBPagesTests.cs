using System.Net;

namespace WebConsole.Tests;

public class HelpdeskConfigBPagesFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr8", true);
    public void Dispose() => Site.Dispose();
}

/// <summary>The helpdesk configuration B pages (WR-8): notification options (configuration/Notifications), ticket transfer,
/// the helpdesk setup dialogs, settings and zone days (configuration/HelpdeskSetup), ticket content (configuration/TicketContent),
/// helpdesk e-mail (configuration/HelpdeskEmail), as the built-in admin uses them.</summary>
public class HelpdeskConfigBPagesTests(HelpdeskConfigBPagesFixture fixture) : IClassFixture<HelpdeskConfigBPagesFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    private async Task<HttpClient> Admin()
    {
        var browser = _site.Browser();
        Assert.Equal(HttpStatusCode.Found, (await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);
        return browser;
    }

    private async Task<string> Post(HttpClient browser, string url, params (string, string)[] fields) =>
        await Ok(await browser.PostAsync(_site.Url(url), new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)))));

    private static async Task<string> Ok(HttpResponseMessage answer)
    {
        var page = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, page);
        return page;
    }

    [Fact]
    public async Task A_notification_category_turned_off_is_unticked_and_its_notifications_leave_the_warnings_menu_the_fixed_one_stays()
    {
        _site.Sql("DELETE FROM tsysInstallationNotifications; INSERT INTO tsysInstallationNotifications (Category, Criticality, Title) VALUES (0, 1, 'Disk almost full'), (6, 1, 'New version ready')");
        using var browser = await Admin();
        var page = await Ok(await browser.GetAsync(_site.Url("configuration/Notifications/")));
        Assert.Contains("<input type=\"checkbox\" name=\"Updates\" id=\"6\" checked=\"checked\"  />", page);
        Assert.Contains("<input type=\"checkbox\" name=\"Critical\" id=\"-1\" checked=\"checked\" disabled/>", page);

        async Task<string> Choose(string id, string category) => await Ok(await browser.PostAsync(
            _site.Url("configuration/Notifications/NotificationActions.aspx?action=enableNotificationCategory"),
            new FormUrlEncodedContent(new Dictionary<string, string> { ["id"] = id, ["category"] = category, ["name"] = "x" })));
        Assert.Equal("{\"Error\":false}", await Choose("6", "false"));
        Assert.Equal("{\"Error\":false}", await Choose("1", "false"));
        Assert.Contains("\"Error\":true", await Choose("-1", "false"));
        Assert.Contains("\"Error\":true", await Choose("99", "false"));

        page = await Ok(await browser.GetAsync(_site.Url("configuration/Notifications/")));
        Assert.Contains("<input type=\"checkbox\" name=\"Updates\" id=\"6\"  />", page);
        Assert.Contains("<input type=\"checkbox\" name=\"License\" id=\"1\"  />", page);
        Assert.Contains("<input type=\"checkbox\" name=\"Critical\" id=\"-1\" checked=\"checked\" disabled/>", page);
        var menu = await Ok(await browser.GetAsync(_site.Url("MainMaster/MenuNotifications.aspx")));
        Assert.Contains("Disk almost full", menu);
        Assert.DoesNotContain("New version ready", menu);

        Assert.Equal("{\"Error\":false}", await Choose("6", "true"));
        Assert.Contains("New version ready", await Ok(await browser.GetAsync(_site.Url("MainMaster/MenuNotifications.aspx"))));
    }

    [Fact]
    public async Task Helpdesk_setup_dialogs_offer_what_is_not_excluded_and_show_a_service_levels_targets()
    {
        _site.Sql("DELETE FROM htblassignexclusions; DELETE FROM htblslacompanies; DELETE FROM htblslatickettypes;" +
                  "INSERT IGNORE INTO htblusers (userid, username, userdomain, name) VALUES (21, 'anna', 'CORP', 'Anna Agent'), (22, 'bob', 'CORP', 'Bob Agent');" +
                  "INSERT IGNORE INTO htblagents (userid, active) VALUES (21, 1), (22, 1); INSERT INTO htblassignexclusions (type, typeid) VALUES (1, 22);" +
                  "INSERT IGNORE INTO htbltickettypes (tickettypeid, typename) VALUES (2, 'Request');" +
                  "INSERT INTO htblslatickettypes VALUES (5, 2); INSERT INTO htblslacompanies VALUES (5, 'Acme'), (5, 'Globex')");
        using var browser = await Admin();
        var actions = _site.Url("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=");
        var agents = await Ok(await browser.GetAsync(actions + "addagentexclusion"));
        Assert.Contains("<span style=\"margin-top: 15px;\">Anna Agent</span>", agents);
        Assert.DoesNotContain("Bob Agent", agents);

        var targets = await Ok(await browser.GetAsync(actions + "getslatargets&id=5"));
        Assert.Contains("id=\"slatype25\" class=\"slatype\" data-id=\"2\" checked=\"checked\"", targets);
        Assert.Contains("id=\"slatype15\" class=\"slatype\" data-id=\"1\" />", targets);
        Assert.Contains("Acme", targets);
        Assert.Contains("Globex", targets);

        var days = await Ok(await browser.GetAsync(_site.Url("configuration/HelpdeskSetup/ShowDays.aspx?zoneid=3")));
        Assert.Contains("#frmEditZoneDays3 select", days);
        Assert.Contains("id=\"chSun\"", days);
    }

    [Fact]
    public async Task Ticket_content_shows_teams_with_their_types_and_the_states_priorities_and_sources()
    {
        _site.Sql("DELETE FROM htbltickettypeteams; DELETE FROM htblteams; DELETE FROM htblticketstates; DELETE FROM htblpriorities; DELETE FROM htblsource;" +
                  "INSERT IGNORE INTO htbltickettypes (tickettypeid, typename) VALUES (2, 'Request');" +
                  "INSERT INTO htblteams (teamid, teamname, color) VALUES (1, 'Service desk', '#1BA1E2'), (2, 'Network & servers', '#E51400');" +
                  "INSERT INTO htbltickettypeteams VALUES (1, 1), (2, 1), (2, 2);" +
                  "INSERT INTO htblticketstates (ticketstateid, statename, color, isdefault) VALUES (1, 'Open', '#00ff00', 1), (2, 'Closed', '#999999', 0);" +
                  "INSERT INTO htblpriorities (priorityid, priorityname, color, sortorder) VALUES (1, 'Low', '#00ff00', 2), (2, 'High', '#ff0000', 1);" +
                  "INSERT INTO htblsource (sourceid, name, description) VALUES (1, 'E-mail', 'Mails to the helpdesk'), (2, 'Portal', '')");
        using var browser = await Admin();
        var page = await Ok(await browser.GetAsync(_site.Url("configuration/TicketContent/")));
        Assert.Contains("Incident, Request", page);
        Assert.Contains("Network &amp; servers", page);
        Assert.Contains(">Open<", page);
        Assert.Contains(">Closed<", page);
        Assert.True(page.IndexOf(">High<", StringComparison.Ordinal) < page.IndexOf(">Low<", StringComparison.Ordinal));
        Assert.Contains("Mails to the helpdesk", page);

        var transfer = await Ok(await browser.GetAsync(_site.Url("configuration/TicketTransfer/TicketTransfer.aspx")));
        Assert.Contains("helpdesk/HelpdeskActions.aspx?action=importtickets", transfer);
        Assert.Contains("id=\"importFileInput\"", transfer);
    }

    [Fact]
    public async Task Ticket_contents_colour_pickers_save_the_teams_states_and_priorities_colour()
    {
        _site.Sql("REPLACE INTO htblteams (teamid, teamname, color) VALUES (7, 'Colour team', '#000000');" +
                  "REPLACE INTO htblticketstates (ticketstateid, statename, color) VALUES (7, 'Colour state', '#000000');" +
                  "REPLACE INTO htblpriorities (priorityid, priorityname, color) VALUES (7, 'Colour priority', '#000000')");
        using var browser = await Admin();
        foreach (var (type, color) in new[] { ("teamcolor", "#0a0b01"), ("statecolor", "#0a0b02"), ("prioritycolor", "#0a0b03") })
            await Post(browser, $"configuration/TicketContent/TicketContentActions.aspx?action={type}&id=7", ("color", color));
        var page = await Ok(await browser.GetAsync(_site.Url("configuration/TicketContent/")));
        Assert.All(new[] { "#0a0b01", "#0a0b02", "#0a0b03" }, c => Assert.Contains(c, page));
    }

    private const string TicketContentActions = "configuration/TicketContent/TicketContentActions.aspx";

    private int Count(string sql)
    {
        using var conn = new MySqlConnector.MySqlConnection($"Server=127.0.0.1;Port=3306;Database={_site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        return Convert.ToInt32(new MySqlConnector.MySqlCommand(sql, conn).ExecuteScalar());
    }

    [Fact]
    public async Task Ticket_contents_tables_rename_their_rows_an_empty_name_or_a_row_that_is_gone_is_refused()
    {
        _site.Sql("REPLACE INTO htblteams (teamid, teamname) VALUES (8, 'Team eight'); REPLACE INTO htbltickettypes (tickettypeid, typename) VALUES (8, 'Type eight');" +
                  "REPLACE INTO htblticketstates (ticketstateid, statename) VALUES (8, 'State eight'); REPLACE INTO htblpriorities (priorityid, priorityname) VALUES (8, 'Priority eight');" +
                  "REPLACE INTO htblsource (sourceid, name) VALUES (58, 'Source eight'); REPLACE INTO htbltemplatecategories (categoryid, name) VALUES (8, 'Category eight')");
        using var browser = await Admin();
        // as the config-table script posts a cell edit: the new text as value, the row's other cells by their axis (not the edited one)
        foreach (var (table, key, id, name) in new[] { ("tblteams", "teamid", "8", "Team 8"), ("tbltickettypes", "tickettypeid", "8", "Type 8"),
                     ("tblpriorities", "priority", "8", "Priority 8"), ("editcategories", "categoryid", "8", "Category 8") })
            Assert.Contains($"[[\"{name}\"]]", await Post(browser, TicketContentActions, ("action", table), (key, id), ("value", name), ("originalvalue", "x")));
        await Post(browser, TicketContentActions, ("action", "tblticketstates"), ("ticketstateid", "8"), ("description", ""), ("value", "State 8"));
        await Post(browser, TicketContentActions, ("action", "tblticketstates"), ("ticketstateid", "8"), ("statename", "State 8"), ("value", "Waits for the user"));
        await Post(browser, TicketContentActions, ("action", "tblticketsources"), ("sourceid", "58"), ("name", "Source eight"), ("value", "Chats"));
        var page = await Ok(await browser.GetAsync(_site.Url("configuration/TicketContent/")));
        Assert.All(new[] { ">Team 8<", ">Type 8<", ">State 8<", ">Waits for the user<", ">Priority 8<", ">Chats<", ">Category 8<" }, t => Assert.Contains(t, page));

        Assert.Contains("Please enter a name.", await Post(browser, TicketContentActions, ("action", "tblticketsources"), ("sourceid", "58"), ("description", "Chats"), ("value", "")));
        Assert.Contains("This item does not exist.", await Post(browser, TicketContentActions, ("action", "tbltickettypes"), ("tickettypeid", "998"), ("value", "Gone")));
    }

    [Fact]
    public async Task Ticket_contents_selects_and_boxes_set_types_states_and_sources_an_unknown_setting_is_refused_a_category_goes_with_its_templates()
    {
        _site.Sql("REPLACE INTO htblteams (teamid, teamname) VALUES (9, 'Team nine'); REPLACE INTO htbltickettypes (tickettypeid, typename, agentid) VALUES (9, 'Type nine', 3);" +
                  "REPLACE INTO htblticketstates (ticketstateid, statename, isdefault) VALUES (9, 'State nine', 0), (10, 'State ten', 1); REPLACE INTO htblsource (sourceid, name) VALUES (59, 'Source nine');" +
                  "REPLACE INTO htbltemplatecategories (categoryid, name) VALUES (9, 'Category nine'); INSERT INTO htbltemplates (name, text, categoryid) VALUES ('Reply', 'Hello', 9)");
        using var browser = await Admin();
        await Post(browser, TicketContentActions, ("action", "SELECTtbltickettypes"), ("typename", "Type nine"), ("tickettypeid", "9"), ("agentteam", "9"));
        await Post(browser, TicketContentActions, ("action", "SELECTtbltickettypes"), ("typename", "Type nine"), ("tickettypeid", "9"), ("defagent", "0"));
        await Post(browser, TicketContentActions, ("action", "CHKtbltickettypes"), ("typename", "Type nine"), ("tickettypeid", "9"), ("addccusers", "1"));
        Assert.Contains("[\"9\",\"Type nine\"]", await Post(browser, TicketContentActions + "?action=typeteamchange"));
        Assert.Equal(1, Count("SELECT COUNT(*) FROM htbltickettypes t JOIN htbltickettypeteams x ON x.tickettypeid = 9 AND x.teamid = 9 WHERE t.tickettypeid = 9 AND t.teamid = 9 AND t.agentid IS NULL AND t.addccusers = 1"));
        Assert.Contains("This setting does not exist.", await Post(browser, TicketContentActions, ("action", "SELECTtbltickettypes"), ("tickettypeid", "9"), ("defnotetype", "internal")));

        await Post(browser, TicketContentActions + "?action=CHKtblticketstates", ("ticketstateid", "9"), ("statedefault", "1"));   // the page's radio
        await Post(browser, TicketContentActions, ("action", "CHKtblticketstates"), ("ticketstateid", "9"), ("statename", "State nine"), ("statework", "1"));
        await Post(browser, TicketContentActions, ("action", "SELECTtblticketstates"), ("ticketstateid", "9"), ("differentstate", "10"));
        await Post(browser, TicketContentActions, ("action", "SELECTtblticketsources"), ("sourceid", "59"), ("sourceicon", "mail.png"));
        Assert.Equal(3, Count("SELECT (SELECT COUNT(*) FROM htblticketstates WHERE isdefault = 1 AND ticketstateid = 9 AND trackaswork = 1 AND replacementid = 10) + " +
                              "(SELECT COUNT(*) FROM htblticketstates WHERE ticketstateid = 10 AND isdefault = 0) + (SELECT COUNT(*) FROM htblsource WHERE sourceid = 59 AND icon = 'mail.png')"));

        Assert.Contains("\"Error\":false", await Post(browser, TicketContentActions, ("action", "delCat"), ("name", "Category nine"), ("categoryid", "9")));
        Assert.Equal(0, Count("SELECT (SELECT COUNT(*) FROM htbltemplatecategories WHERE categoryid = 9) + (SELECT COUNT(*) FROM htbltemplates WHERE categoryid = 9)"));
    }

    [Fact]
    public async Task Email_accounts_are_added_from_the_account_form_and_listed_a_form_without_an_address_is_refused()
    {
        _site.Sql("DELETE FROM htblemailaccountaliases; DELETE FROM htblemailaccounts");
        using var browser = await Admin();
        const string actions = "configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=";
        Assert.Contains("name=\"SMTPserver\"", await Ok(await browser.GetAsync(_site.Url(actions + "addemailaccount"))));
        Assert.Contains("\"Emsg\":\"0\"", await Ok(await browser.GetAsync(_site.Url(actions + "basicemailauthentication"))));   // the page's basic authentication notice
        var support = await Post(browser, actions + "addemailaccount", ("displayname", "Support"), ("address", "support@corp.test"), ("protocol", "2"),
            ("mailserver", "127.0.0.1"), ("serverport", "8443"), ("authentication", "on"), ("username", "support"), ("password", "Secret1"),
            ("protocol2", "1"), ("SMTPserver", "127.0.0.1"), ("SMTPport", "8442"), ("aliasteller", "0"), ("aliasemail0", "help@corp.test"), ("aliasemailname0", "Help"));
        Assert.Contains(",\"Support\"]]", support);
        await Post(browser, actions + "addemailaccount", ("displayname", "Sales"), ("address", "sales@corp.test"), ("protocol", "1"), ("nooutgoingmail", "on"));
        Assert.Contains("A valid e-mail address is required.", await Post(browser, actions + "addemailaccount", ("displayname", "Broken"), ("address", "nobody")));
        Assert.Contains("\"Emsg\":\"1\"", await Ok(await browser.GetAsync(_site.Url(actions + "basicemailauthentication"))));   // Support reads with a user name and password

        var page = await Ok(await browser.GetAsync(_site.Url("configuration/HelpdeskEmail/")));
        Assert.Contains("axis=\"displayname\">Support</td>", page);
        Assert.Contains("axis=\"displayname\">Sales</td>", page);
        Assert.DoesNotContain("Broken", page);
        var id = System.Text.RegularExpressions.Regex.Match(support, "\"(\\d+)\",\"Support\"").Groups[1].Value;
        var edit = await Ok(await browser.GetAsync(_site.Url(actions + "editemailaccount&id=" + id)));
        Assert.Contains("value=\"help@corp.test\"", edit);
        Assert.Contains("<option value=\"2\" selected=\"selected\">IMAP", edit);

        // a test request is left for the scanning service; its result is what the page polls
        await Post(browser, actions + "testEmailSettings");
        Assert.Contains("[\"" + id + "\",\"2\"", await Ok(await browser.GetAsync(_site.Url(actions + "testemailaccounts"))));
        _site.Sql("UPDATE htblemailaccounts SET TestRequested = 0, IncomingStatus = 0, OutgoingStatus = 1, OutgoingError = 'Connection refused'");
        Assert.Contains("[\"" + id + "\",\"1\",\"\",\"\",\"\",\"Connection refused\"", await Ok(await browser.GetAsync(_site.Url(actions + "testemailaccounts"))));
    }

    [Fact]
    public async Task Helpdesk_settings_and_ignore_filters_are_stored_an_unknown_setting_or_filter_type_is_refused()
    {
        _site.Sql("DELETE FROM htblemailfilters; UPDATE htblsettings SET kbenabled = 0, rejectunknownid = 0");
        using var browser = await Admin();
        const string email = "configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=";
        Assert.Equal("{\"Error\":false,\"AddedRows\":[[\"HD\"]]}", await Post(browser, email + "editsetting&field=emailprefix&type=1", ("value", "{\"emailprefix\":\"HD\"}")));
        await Post(browser, email + "editsetting&field=rejectunknownid&type=2", ("value", "{\"rejectunknownid\":\"on\"}"));
        Assert.Contains("cannot be changed", await Post(browser, email + "editsetting&field=password&type=1", ("value", "{\"password\":\"x\"}")));
        // the knowledge base options post their switches to the helpdesk setup actions
        await Post(browser, "configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=editsetting&field=kbenabled&type=2", ("value", "{\"kbenabled\":\"on\"}"));

        var first = await Post(browser, email + "addfilter&type=1");
        await Post(browser, email + "addfilter&type=4");
        Assert.Contains("Unknown filter type", await Post(browser, email + "addfilter&type=9"));
        var filterId = System.Text.RegularExpressions.Regex.Match(first, "\\[\"(\\d+)\"\\]").Groups[1].Value;
        await Post(browser, email + "editfilter&id=" + filterId, ("filter", "{\"filter\":\"^Out of office\"}"));

        var page = await Ok(await browser.GetAsync(_site.Url("configuration/HelpdeskEmail/")));
        Assert.Contains("var emailprefix = 'HD';", page);
        Assert.Contains("^Out of office", page);
        Assert.Contains("This filter does not exist.", await Post(browser, email + "deletefilter&id=999999"));
        Assert.Contains("<input type=\"checkbox\" id=\"kbenabled\" name=\"kbenabled\" checked=\"checked\"/>",
            await Ok(await browser.GetAsync(_site.Url("Knowledgebase/KnowledgebaseOptions/"))));
    }

    [Fact]
    public async Task The_note_mail_box_and_the_helpdesk_mailserver_are_stored_where_the_page_reads_them()
    {
        _site.Sql("UPDATE htblsettings SET disablenoteemails = 0; UPDATE tsysASServers SET Mailserver = 0");
        using var browser = await Admin();
        const string edit = "configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=editsetting&type=";
        Assert.Contains("\"Error\":false", await Post(browser, edit + "2&field=disableemails", ("value", "{\"disableemails\":\"on\"}")));
        Assert.Contains("\"Error\":false", await Post(browser, edit + "1&field=servername", ("value", "{\"servername\":\"testserver\"}")));
        var page = await Ok(await browser.GetAsync(_site.Url("configuration/HelpdeskEmail/")));
        Assert.Contains("name=\"disableemails\" checked='checked'", page);
        Assert.Contains("<option value=\"testserver\" selected=\"selected\">", page);   // the server the scanning service sends and reads mail on
    }

    [Fact]
    public async Task A_dispatching_rule_opens_in_its_edit_dialog_with_its_conditions()
    {
        _site.Sql("DELETE FROM htblspecialrulesconditions; DELETE FROM htblspecialrulestasks; DELETE FROM htblspecialrules;" +
                  "INSERT INTO htblspecialrules (ruleid, name, description) VALUES (7, 'Printers', 'to the printer team');" +
                  "INSERT INTO htblspecialrulesconditions VALUES (7, 1, 2, 'toner'), (7, 2, 1, 'printer@corp.test');" +
                  "INSERT INTO htblspecialrulesactions VALUES (7, 2, 3)");
        using var browser = await Admin();
        var dialog = await Ok(await browser.GetAsync(_site.Url("configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=editrule&id=7")));
        Assert.Contains("Printers", dialog);
        Assert.Contains("toner", dialog);
        Assert.Contains("printer@corp.test", dialog);
    }

    [Fact]
    public async Task Dispatching_rules_are_reordered_and_deleted_closing_rules_are_changed_and_deleted_a_time_that_is_no_number_is_refused()
    {
        _site.Sql("DELETE FROM htblspecialrulesconditions; DELETE FROM htblspecialrulesactions; DELETE FROM htblspecialrulestasks; DELETE FROM htblspecialrules; DELETE FROM htblautomaticclose;" +
                  "INSERT INTO htblspecialrules (ruleid, name) VALUES (11, 'First'), (12, 'Second'), (13, 'Third'); INSERT INTO htblspecialrulesconditions VALUES (13, 1, 2, 'x');" +
                  "INSERT INTO htblautomaticclose (autocloseid, name) VALUES (21, 'Stale'), (22, 'Old')");
        using var browser = await Admin();
        const string email = "configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=";
        await Post(browser, email + "dispatchingsort", ("ids", "12,11,13"));
        (string, string)[] Times(string first) => new[] { ("id", "21"), ("time1", first), ("day1", "1"), ("time2", "36"), ("day2", "0"), ("time3", "1"), ("day3", "1"), ("mail1", "1"), ("mail2", "0") };
        Assert.Equal("{\"Error\":false}", await Post(browser, email + "autoclosechange", Times("7")));
        Assert.Contains("\"Error\":true", await Post(browser, email + "autoclosechange", Times("soon")));
        Assert.Equal("{\"Error\":false}", await Post(browser, email + "deleterule", ("ruleid", "13"), ("name", "Third"), ("action", "deleterule")));
        Assert.Equal("{\"Error\":false}", await Post(browser, email + "deleteautomaticclose", ("autocloseid", "22"), ("name", "Old"), ("action", "deleteautomaticclose")));

        var page = await Ok(await browser.GetAsync(_site.Url("configuration/HelpdeskEmail/")));
        Assert.InRange(page.IndexOf("axis=\"ruleid\">12</td>"), 0, page.IndexOf("axis=\"ruleid\">11</td>"));
        Assert.DoesNotContain("axis=\"ruleid\">13</td>", page);
        Assert.Contains("value=\"7\" style=\"width: 50px; float: left; margin-left: 5px;\" title=\"time1a\"", page);
        Assert.Contains("<input type=\"checkbox\" title=\"mail1\" class=\"acmail1\" checked=\"checked\"/>", page);
        Assert.DoesNotContain(">Old</td>", page);
    }

    [Fact]
    public async Task Config_table_cells_rename_an_account_and_a_rule_and_its_description_an_empty_name_is_refused()
    {
        _site.Sql("DELETE FROM htblspecialrules; DELETE FROM htblautomaticclose; DELETE FROM htblemailaccounts WHERE accountid = 31; INSERT INTO htblemailaccounts (accountid, displayname, address) VALUES (31, 'Sales', 'sales@corp.test');" +
                  "INSERT INTO htblspecialrules (ruleid, name, description) VALUES (41, 'VIP', 'board'); INSERT INTO htblautomaticclose (autocloseid, name) VALUES (51, 'Resolved')");
        using var browser = await Admin();
        const string actions = "configuration/HelpdeskEmail/HelpdeskEmailActions.aspx";
        Assert.Equal("{\"Error\":false,\"AddedRows\":[[\"Sales &amp; more\"]]}", await Post(browser, actions, ("action", "emailaccounts"), ("accountid", "31"), ("value", "Sales & more")));
        await Post(browser, actions, ("action", "tbldispatching"), ("ruleid", "41"), ("name", "VIP"), ("value", "From the board"));     // name posted: the description was edited
        await Post(browser, actions, ("action", "tblautomaticclose"), ("autocloseid", "51"), ("value", "Solved"));
        Assert.Contains("\"Error\":true", await Post(browser, actions, ("action", "tbldispatching"), ("ruleid", "41"), ("description", "board"), ("value", " ")));

        var page = await Ok(await browser.GetAsync(_site.Url("configuration/HelpdeskEmail/")));
        Assert.Contains("axis=\"displayname\">Sales &amp; more</td>", page);
        Assert.Contains("axis=\"name\">VIP</td>", page);
        Assert.Contains("axis=\"description\">From the board</td>", page);
        Assert.Contains("axis=\"name\">Solved</td>", page);
    }
}
