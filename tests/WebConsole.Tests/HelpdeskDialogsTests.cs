using System.Net;
using System.Text.RegularExpressions;

namespace WebConsole.Tests;

public class HelpdeskDialogsFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr6", true);

    public HelpdeskDialogsFixture()
    {
        // the built-in admin is an agent; two ticket types, two priorities, two templates in two categories, a custom field of the
        // Incident type with a value on ticket 1, and a field ticket 1 kept from another type; ticket 2 is already the admin's
        Site.Sql("INSERT INTO htblagents (userid, active) SELECT userid, 1 FROM htblusers WHERE username = 'Unauthenticated'");
        Site.Sql("INSERT INTO htblticketstates (ticketstateid, statename, color, isdefault) VALUES (1, 'Closed', '#9e9e9e', 0), (2, 'Open', '#4caf50', 1)");
        Site.Sql("REPLACE INTO htbltickettypes (tickettypeid, typename, icon) VALUES (1, 'Incident', 'incident.png'), (2, 'Change', 'change.png')");
        Site.Sql("INSERT INTO htblpriorities (priorityid, priorityname, color) VALUES (1, 'Low', '#00ff00'), (2, 'Urgent', '#ff0000')");
        Site.Sql("INSERT INTO htblusers (userid, username, userdomain, name) VALUES (50, 'jdoe', 'CORP', 'John Doe')");
        Site.Sql("INSERT INTO htblticket (ticketid, subject, fromuserid, tickettypeid, ticketstateid, priorityid) VALUES (1, 'Printer jams', 50, 1, 2, 1)");
        Site.Sql("INSERT INTO htblticket (ticketid, subject, fromuserid, tickettypeid, ticketstateid, agentid) SELECT 2, 'Mine already', 50, 1, 2, userid FROM htblusers WHERE username = 'Unauthenticated'");
        Site.Sql("INSERT INTO htbltemplatecategories (categoryid, name) VALUES (1, 'Hardware'), (2, 'Accounts')");
        Site.Sql("INSERT INTO htbltemplates (templateid, name, text, categoryid) VALUES (1, 'Toner reply', 'Toner is on its way', 1), (2, 'Password reset', 'Your password was reset', 2)");
        Site.Sql("INSERT INTO htblcustomfields (fieldid, name, type) VALUES (1, 'Serial number', 1), (2, 'Old budget code', 1)");
        Site.Sql("INSERT INTO htbltickettypecustomfield (tickettypeid, fieldid) VALUES (1, 1), (2, 2)");
        Site.Sql("INSERT INTO htblticketcustomfield (ticketid, fieldid, data) VALUES (1, 1, 'SN-123'), (1, 2, 'B-77')");
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, Assettype) VALUES (7, 'PC-07', -1), (8, 'PC-08', -1)");
        Site.Sql("INSERT INTO tsysAssetRelationTypes (RelationTypeID, Name, ReverseName) VALUES (90, 'Owner', 'Owned by')");
        Site.Sql("INSERT INTO tblAssetUserRelations (AssetID, Type, Username, Userdomain) VALUES (7, 90, 'jdoe', 'CORP')");
        // for the dialogs' saves: two teams (the Change type's is Network), a second agent, the default priority Urgent, and
        // tickets 10-13 (12 is Ann's)
        Site.Sql("INSERT INTO htblteams (teamid, teamname, color) VALUES (1, 'Desk', '#123456'), (2, 'Network', '#654321')");
        Site.Sql("UPDATE htbltickettypes SET teamid = 2 WHERE tickettypeid = 2");
        Site.Sql("INSERT INTO htblusers (userid, username, userdomain, name) VALUES (60, 'asmith', 'CORP', 'Ann Smith')");
        Site.Sql("INSERT INTO htblagents (userid, active) VALUES (60, 1)");
        Site.Sql("UPDATE htblsettings SET defaultpriority = 2");
        Site.Sql("INSERT INTO htblticket (ticketid, subject, fromuserid, tickettypeid, ticketstateid, priorityid, agentid) VALUES (10, 'VPN drops', 50, 1, 2, 1, NULL), " +
                 "(11, 'Mail slow', 50, 1, 2, 1, NULL), (12, 'Badge broken', 50, 1, 2, 1, 60), (13, 'Monitor flickers', 50, 1, 2, 1, NULL)");
        // ticket 10's description note with two files, and its CC user
        Site.Sql("INSERT INTO htblnotes (noteid, ticketid, userid, note, notetype) VALUES (100, 10, 50, 'VPN drops every hour', 3), (101, 1, 50, 'jams', 3)");
        Site.Sql("INSERT INTO htblattachements (attachmentid, noteid, fileid, filename) VALUES (5, 100, 900, 'vpn.log'), (6, 100, 901, 'error.png'), (7, 101, 902, 'printer.txt')");
        Site.Sql("INSERT INTO htblticketuserrelation (ticketid, userid) VALUES (10, 60)");
        Site.Sql("INSERT INTO htblnotes (noteid, ticketid, userid, note, notetype) VALUES (102, 13, 50, 'Flickers when cold', 3), (103, 13, 50, 'Still flickering', 1)");
    }

    /// <summary>The rows a query gives: columns joined by ',', rows by ';'.</summary>
    public string Rows(string sql)
    {
        using var conn = new MySqlConnector.MySqlConnection($"Server=127.0.0.1;Port=3306;Database={Site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        using var reader = new MySqlConnector.MySqlCommand(sql, conn).ExecuteReader();
        var rows = new List<string>();
        while (reader.Read()) rows.Add(string.Join(",", Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue)));
        return string.Join(";", rows);
    }

    public void Dispose() => Site.Dispose();
}

/// <summary>The dialogs helpdesk/HelpdeskActions.aspx renders into the helpdesk's popups (073's generated page): the "Getting Started"
/// e-mail form, the type, priority and template pickers, a ticket's custom fields, and the assign dialog's check; the assets a new
/// ticket names; the main master's heartbeat (the helpdesk cache refresh and the idle-time check).</summary>
public class HelpdeskDialogsTests(HelpdeskDialogsFixture fixture) : IClassFixture<HelpdeskDialogsFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    private async Task<HttpClient> SignedIn()
    {
        var browser = _site.Browser();
        Assert.Equal(HttpStatusCode.Redirect, (await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);
        return browser;
    }

    private async Task<string> Dialog(HttpClient browser, string query)
    {
        var answer = await browser.GetAsync(_site.Url("helpdesk/HelpdeskActions.aspx?" + query));
        var page = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, page);
        return page;
    }

    [Fact]
    public async Task The_getting_started_dialog_asks_the_e_mail_address_and_offers_the_enabled_languages()
    {
        using var browser = await SignedIn();
        var page = await Dialog(browser, "action=submitemail");
        Assert.Contains("id=\"submitemailfrm\"", page);
        Assert.Contains("<input id=\"email\" name=\"email\" class=\"email required\"", page);
        Assert.Matches("<option value=\"0\" selected=\"selected\"\\s*>\\s*English</option>", page);
        Assert.Contains("Nederlands</option>", page);
        Assert.DoesNotContain("id=\"frmchangetypes\"", page); // only the asked dialog is rendered
    }

    [Fact]
    public async Task The_type_priority_and_template_pickers_list_what_the_helpdesk_holds()
    {
        using var browser = await SignedIn();
        var types = await Dialog(browser, "action=changetypes&id=1");
        Assert.Contains("data-tid=\"1\"", types);
        Assert.Contains("data-tid=\"2\"", types);
        Assert.Contains("icons/change.png", types);

        var priorities = await Dialog(browser, "action=changepriorities&id=1");
        Assert.Contains("id=\"frmchangepriorities\"", priorities);
        Assert.Contains("Urgent", priorities);
        Assert.Contains("Low", priorities);

        var templates = await Dialog(browser, "action=selecttemplate");
        Assert.Matches("value=\"1\"[^>]*>\\s*Hardware</option>", templates);
        Assert.Matches("value=\"2\"[^>]*>\\s*Accounts</option>", templates);
        Assert.Contains("Toner reply", templates);
        Assert.Contains("Password reset", templates);
    }

    [Fact]
    public async Task A_tickets_custom_fields_show_its_values_and_the_fields_kept_from_another_type()
    {
        using var browser = await SignedIn();
        var fields = await Dialog(browser, "action=getcustfields&ticketid=1&typeid=1");
        Assert.Matches("Serial number:</label>.*value=\"SN-123\"", fields);
        Assert.Matches("Old budget code:</label>.*value=\"B-77\" readonly", fields);
        Assert.Contains("fieldSeparator", fields);

        var newTicket = await Dialog(browser, "action=getcustfields&typeid=2"); // no ticket yet: the type's empty fields
        Assert.Matches("Old budget code:</label>.*value=\"\"", newTicket);
        Assert.DoesNotContain("Serial number", newTicket);
    }

    [Fact]
    public async Task The_assets_picked_on_the_new_ticket_form_are_linked_and_listed_on_the_ticket_page()
    {
        using var browser = await SignedIn();
        // the picker offers the requester's related assets
        Assert.Matches(@"Owned by</span>(?s:.)*?PC-07</span>", await Dialog(browser, "action=addassetnewticket&cid=50"));
        var saved = await browser.PostAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=savenewticket"), new MultipartFormDataContent
        {
            { new StringContent("Two PCs slow"), "tsubject" }, { new StringContent("since the update"), "tdescription" }, { new StringContent("7;8"), "assetsconcerning" },
        });
        var json = await saved.Content.ReadAsStringAsync();
        var ticket = Regex.Match(json, "\"Emsg\":\"(\\d+)\"").Groups[1].Value;
        Assert.True(ticket != "", json);

        var page = await browser.GetAsync(_site.Url("helpdesk/ticket.aspx?tid=" + ticket));
        var html = await page.Content.ReadAsStringAsync();
        Assert.True(page.StatusCode == HttpStatusCode.OK, html);
        Assert.Contains("Asset.aspx?AssetID=7\">PC-07</a>", html);
        Assert.Contains("Asset.aspx?AssetID=8\">PC-08</a>", html);
        Assert.Contains("images/windows10.png", html); // each asset's type icon
    }

    [Fact]
    public async Task An_agents_user_configuration_shows_the_helpdesks_auto_assign_settings()
    {
        using var browser = await SignedIn();
        var text = Regex.Replace(await Dialog(browser, "action=userconfig"), @"<[^>]*>|\s+", " ");
        Assert.Matches(@"Auto-assign enabled: .*Assign to owner: .*Assign to editor: .*Assign type: +Manual", text);
    }

    [Fact]
    public async Task Assigning_a_ticket_to_oneself_that_is_already_ones_own_closes_the_dialog_with_a_message()
    {
        using var browser = await SignedIn();
        Assert.Contains("You are already assigned to this ticket", await Dialog(browser, "action=assigntickets&id=2&me=1"));
        Assert.DoesNotContain("You are already assigned to this ticket", await Dialog(browser, "action=assigntickets&id=1&me=1"));
    }

    [Fact]
    public async Task The_heartbeat_gets_the_cache_as_json_and_no_logout_for_a_fresh_sign_in()
    {
        using var browser = await SignedIn();
        var cache = await browser.GetStringAsync(_site.Url("helpdesk/RefreshCache.aspx"));
        Assert.Contains("\"TabTicketCount\":{", cache);
        Assert.Contains("\"BuildingIndex\":false", cache);
        Assert.Equal("false", (await browser.GetStringAsync(_site.Url("helpdesk/CheckIdleTimeLogoutNeeded.aspx"))).Trim());
    }

    [Fact]
    public async Task The_knowledge_base_import_page_offers_the_csv_upload_on_the_options_master()
    {
        using var browser = await SignedIn();
        var answer = await browser.GetAsync(_site.Url("Knowledgebase/KnowledgebaseOptions/ImportKnowledgebase.aspx"));
        var html = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, html);
        Assert.Contains("id=\"importBtn\"", html);
        Assert.Contains("Knowledgebase/KnowledgebasePageActions.aspx?action=importarticles", html);
    }

    private async Task<string> Save(HttpClient browser, string query, string tickets, params (string, string)[] fields)
    {
        var form = fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)).ToList();
        if (tickets != null) form.Add(new("AssetIDS", tickets)); // what StandardDialog posts: the chosen tickets as a JSON object's keys
        var answer = await browser.PostAsync(_site.Url("helpdesk/HelpdeskActions.aspx?" + query), new FormUrlEncodedContent(form));
        return await answer.Content.ReadAsStringAsync();
    }

    private string Rows(string sql) => fixture.Rows(sql);

    [Fact]
    public async Task A_new_tickets_description_and_default_priority_are_what_the_duplicate_dialog_and_the_ticket_page_read()
    {
        using var browser = await SignedIn();
        var saved = await browser.PostAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=savenewticket"), new MultipartFormDataContent
        {
            { new StringContent("Scanner offline"), "tsubject" }, { new StringContent("since Monday"), "tdescription" },
        });
        var ticket = Regex.Match(await saved.Content.ReadAsStringAsync(), "\"Emsg\":\"(\\d+)\"").Groups[1].Value;

        var duplicate = await Dialog(browser, "action=duplicateticket&id=" + ticket);
        Assert.Contains("since Monday", duplicate);
        Assert.Matches("<option value=\"2\"[^>]*\\s+selected=\"selected\">\\s*Urgent</option>", duplicate);
        var page = await browser.GetStringAsync(_site.Url("helpdesk/ticket.aspx?tid=" + ticket));
        Assert.Single(Regex.Matches(page, "since Monday")); // the description, not again as a note
    }

    [Fact]
    public async Task The_duplicate_dialog_copies_the_ticket_with_the_cc_users_and_files_kept_and_needs_a_subject()
    {
        using var browser = await SignedIn();
        Assert.Contains("data-uid=\"60\"", await Dialog(browser, "action=duplicateticket&id=10"));
        (string, string)[] Copy(string subject) => new[]
        {
            ("subject", subject), ("duplicatedescription", "<p>VPN drops on floor 2</p>"), ("clientforcopydata", "50"), ("type", "2"), ("state", "2"),
            ("priority", "2"), ("team", "1"), ("agentforcopy", "60"), ("dupccusers", "60"), ("dupattach", "5,7"), // 7 is another ticket's file
        };
        var copy = Regex.Match(await Save(browser, "action=duplicateticket&id=10", null, Copy("VPN drops (floor 2)")), "\"Emsg\":\"(\\d+)\"").Groups[1].Value;
        Assert.Equal("VPN drops (floor 2),50,60,2,2,2,1", Rows("SELECT subject, fromuserid, agentid, tickettypeid, ticketstateid, priorityid, teamid FROM htblticket JOIN htblticketteam USING (ticketid) WHERE ticketid = " + copy));
        Assert.Equal("3,<p>VPN drops on floor 2</p>,vpn.log", Rows("SELECT notetype, note, filename FROM htblnotes JOIN htblattachements USING (noteid) WHERE ticketid = " + copy));
        Assert.Equal("60", Rows("SELECT userid FROM htblticketuserrelation WHERE ticketid = " + copy));

        Assert.Contains("Please fill in a subject", await Save(browser, "action=duplicateticket&id=10", null, Copy(" ")));
    }

    [Fact]
    public async Task The_description_and_note_dialogs_show_the_text_save_it_and_keep_the_former_one_for_the_history()
    {
        using var browser = await SignedIn();
        Assert.Contains(">Flickers when cold</textarea>", await Dialog(browser, "action=editdescription&id=13"));
        Assert.Contains("\"Error\":false", await Save(browser, "action=editdescription&id=13", null, ("subject", "Monitor flickers at dawn"), ("text", "<p>Flickers when cold</p>")));
        Assert.Contains("Please fill in a subject", await Save(browser, "action=editdescription&id=13", null, ("subject", " "), ("text", "x")));
        Assert.Equal("Monitor flickers at dawn,<p>Flickers when cold</p>", Rows("SELECT subject, note FROM htblticket JOIN htblnotes USING (ticketid) WHERE ticketid = 13 AND notetype = 3"));
        Assert.Equal("Monitor flickers,Flickers when cold", Rows("SELECT subject, description FROM htbloldticketdata WHERE ticketid = 13"));
        Assert.Contains("Monitor flickers", await Dialog(browser, "action=editsubjecthistory&id=13"));

        Assert.Contains(">Still flickering</textarea>", await Dialog(browser, "action=editnote&id=103"));
        Assert.Contains("\"AddedRows\":[[\"<b>Fixed</b>\"]]", await Save(browser, "action=editnote&id=103", null, ("id", "103"), ("text", "<b>Fixed</b>")));
        Assert.Equal("Still flickering", Rows("SELECT note FROM htblnotehistory WHERE noteid = 103"));
        Assert.Contains("Still flickering", await Dialog(browser, "action=editnotehistory&id=103"));
        Assert.Contains("\"Error\":true", await Save(browser, "action=editnote&id=999", null, ("id", "999"), ("text", "x")));
    }

    [Fact]
    public async Task The_team_and_priority_dialogs_save_for_each_chosen_ticket_and_refuse_an_unknown_one()
    {
        using var browser = await SignedIn();
        Assert.Contains("\"Error\":false", await Save(browser, "action=maychangeteam", null, ("ids", "10|11"))); // asked before the dialog opens
        Assert.Contains("\"Error\":true", await Save(browser, "action=maychangeteam", null, ("ids", "999")));
        Assert.Contains("\"AddedRows\":[[\"Network\",\"#654321\"]]", await Save(browser, "action=changeteams", "{\"10\":10,\"11\":11}", ("teamid", "2"), ("subscr", "0")));
        Assert.Equal("10,2;11,2", Rows("SELECT ticketid, teamid FROM htblticketteam WHERE ticketid IN (10, 11) ORDER BY ticketid"));
        Assert.Contains("class=\"Cteam\" style=\"color: #654321;\">Network</span>", await browser.GetStringAsync(_site.Url("helpdesk/ticket.aspx?tid=10")));
        Assert.Contains("\"AddedRows\":[[\"Urgent\",\"#ff0000\"]]", await Save(browser, "action=changepriorities", "{\"10\":10,\"11\":11}", ("priority", "2")));
        Assert.Equal("10,2;11,2", Rows("SELECT ticketid, priorityid FROM htblticket WHERE ticketid IN (10, 11) ORDER BY ticketid"));

        Assert.Contains("\"Error\":true", await Save(browser, "action=changeteams&tid=10", "{\"10\":\"\"}", ("teamid", "99")));
        Assert.Contains("\"Error\":true", await Save(browser, "action=changepriorities&tid=10", "{\"10\":\"\"}", ("priority", "")));
        Assert.Equal("2", Rows("SELECT teamid FROM htblticketteam WHERE ticketid = 10"));
        Assert.Contains("id=\"selectteam\"", await Dialog(browser, "action=changeteams&tid=10")); // a GET still renders the form
    }

    [Fact]
    public async Task The_type_dialog_gives_the_types_team_when_asked_and_answers_the_names_the_page_shows()
    {
        using var browser = await SignedIn();
        var json = await Save(browser, "action=changetypes", "{\"13\":13}", ("typeid", "2"), ("adjustteam", "on"));
        Assert.Contains("\"ReturnValues\":{\"TypeName\":\"Change\",\"TypeIcon\":\"change.png\",\"AdjustTeam\":\"1\",\"TeamName\":\"Network\",\"TeamColor\":\"#654321\"}", json);
        Assert.Equal("2,2", Rows("SELECT tickettypeid, teamid FROM htblticket JOIN htblticketteam USING (ticketid) WHERE ticketid = 13"));
        Assert.Contains("\"AdjustTeam\":\"0\"", await Save(browser, "action=changetypes&tid=13", "{\"13\":\"\"}", ("typeid", "1")));
        Assert.Contains("This ticket type does not exist", await Save(browser, "action=changetypes&tid=13", "{\"13\":\"\"}", ("typeid", "")));
        Assert.Equal("1", Rows("SELECT tickettypeid FROM htblticket WHERE ticketid = 13"));
    }

    [Fact]
    public async Task Assigning_tickets_subscribes_the_assigning_and_the_former_agent_as_chosen_and_needs_an_agent()
    {
        using var browser = await SignedIn();
        Assert.Contains("\"Error\":true", await Save(browser, "action=assigntickets", "{\"12\":12}", ("agentid", ""), ("subscr", "0")));
        Assert.Contains("\"Error\":false", await Save(browser, "action=assigntickets&me=1&id=12", "{\"12\":12}", ("agentid", "1"), ("subscr", "0"), ("subscr2", "3")));
        Assert.Equal("1", Rows("SELECT agentid FROM htblticket WHERE ticketid = 12"));
        Assert.Equal("60,3", Rows("SELECT agentid, type FROM htblticketsubscribers WHERE ticketid = 12")); // Ann, the former agent, may view it

        Assert.Contains("\"Error\":false", await Save(browser, "action=assigntickets", "{\"12\":12}", ("agentid", "60"), ("subscr", "2"), ("subscr2", "0")));
        Assert.Equal("60", Rows("SELECT agentid FROM htblticket WHERE ticketid = 12"));
        Assert.Equal("1,2;60,3", Rows("SELECT agentid, type FROM htblticketsubscribers WHERE ticketid = 12 ORDER BY agentid"));
    }

    [Fact]
    public async Task Unassigning_and_subscribing_oneself_or_others_change_the_tickets_rows()
    {
        using var browser = await SignedIn();
        Assert.Contains("\"Error\":false", await Save(browser, "action=subscribeself", null, ("ticks", "10|11")));
        Assert.Equal("10,1,1;11,1,1", Rows("SELECT ticketid, agentid, type FROM htblticketsubscribers WHERE ticketid IN (10, 11) ORDER BY ticketid"));
        Assert.Contains("No ticket selected", await Save(browser, "action=subscribeself", null, ("ticks", "")));
        Assert.Contains("\"Error\":false", await Save(browser, "action=addsubscription&type=3&id=10|11", null, ("agentid", "60")));
        Assert.Contains("Please select an agent", await Save(browser, "action=addsubscription&type=3&id=10", null, ("agentid", "")));
        Assert.Equal("10,60,3;11,60,3", Rows("SELECT ticketid, agentid, type FROM htblticketsubscribers WHERE ticketid IN (10, 11) AND agentid = 60 ORDER BY ticketid"));

        _site.Sql("UPDATE htblticket SET agentid = 1 WHERE ticketid = 11");
        Assert.Contains("\"Error\":false", await browser.GetStringAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=unassign&id=11")));
        Assert.Equal("", Rows("SELECT agentid FROM htblticket WHERE ticketid = 11 AND agentid IS NOT NULL"));
        Assert.Contains("You do not have access to this ticket #999", await browser.GetStringAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=unassign&id=999")));
    }

    [Fact]
    public async Task Changing_a_tickets_user_takes_a_helpdesk_user_that_exists()
    {
        using var browser = await SignedIn();
        Assert.Contains("\"Error\":false", await Save(browser, "action=changeuser&tid=11&uid=60", null));
        Assert.Contains("This user does not exist", await Save(browser, "action=changeuser&tid=11&uid=999", null));
        Assert.Equal("60", Rows("SELECT fromuserid FROM htblticket WHERE ticketid = 11"));
    }

    [Fact]
    public async Task The_template_picker_adds_edits_and_deletes_templates_and_refuses_a_nameless_or_missing_one()
    {
        using var browser = await SignedIn();
        var first = Regex.Match(await Save(browser, "action=addnewtemplate", null, ("name", "Disk full"), ("text", "<p>Clean <b>up</b></p>"), ("category", "1")), "\\[\\[(\\d+),\"Disk full\",1\\]\\]");
        var second = Regex.Match(await Save(browser, "action=addnewtemplate", null, ("name", "New laptop"), ("text", "Ordered"), ("category", "2")), "\\[\\[(\\d+),\"New laptop\",2\\]\\]");
        Assert.True(first.Success && second.Success);
        Assert.Contains("Please fill in a name", await Save(browser, "action=addnewtemplate", null, ("name", " "), ("text", "x"), ("category", "1")));

        var id = first.Groups[1].Value;
        Assert.Contains("\"Disk full again\"", await Save(browser, "action=edittemplate&id=" + id, null, ("name", "Disk full again"), ("templatetext", "Clean up more"), ("templatecategory", "2")));
        Assert.Equal("Disk full again,Clean up more,2", Rows("SELECT name, text, categoryid FROM htbltemplates WHERE templateid = " + id));
        Assert.Contains("Disk full again", await Dialog(browser, "action=selecttemplate"));

        Assert.Contains("\"Error\":false", await Save(browser, "action=deltemplate&tempid=" + second.Groups[1].Value, null));
        Assert.Contains("This template does not exist", await Save(browser, "action=deltemplate&tempid=" + second.Groups[1].Value, null));
        Assert.Equal("", Rows("SELECT name FROM htbltemplates WHERE name = 'New laptop'"));
    }

    private async Task<System.Text.Json.Nodes.JsonNode> PostForm(HttpClient browser, string query, params (string, string)[] form) =>
        System.Text.Json.Nodes.JsonNode.Parse(await (await browser.PostAsync(_site.Url("helpdesk/HelpdeskActions.aspx?" + query),
            new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))))).Content.ReadAsStringAsync())!;

    /// <summary>The ticket page's "Edit Ticket" dialog (savefrmticket): the form of a ticket the new ticket form made (with its type's
    /// team), and its Save: type, state, priority, team, agent, subscribers and custom fields.</summary>
    [Fact]
    public async Task The_edit_ticket_form_saves_what_changed_and_refuses_what_does_not_exist()
    {
        using var browser = _site.Browser();
        Assert.Equal(HttpStatusCode.Redirect, (await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);
        async Task<string> NewTicket(string subject) => Regex.Match(await (await browser.PostAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=savenewticket"),
            new MultipartFormDataContent { { new StringContent(subject), "tsubject" }, { new StringContent("2"), "ttype" } })).Content.ReadAsStringAsync(), "\"Emsg\":\"(\\d+)\"").Groups[1].Value;
        string a = await NewTicket("Switch down"), b = await NewTicket("Cable cut");
        Assert.Equal("2", fixture.Rows("SELECT teamid FROM htblticketteam WHERE ticketid = " + a));          // the Change type's team

        var form = await browser.GetStringAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=savefrmticket&id=" + a));
        Assert.Contains("name=\"editfrmsubscribers\"", form);
        var saved = await PostForm(browser, "action=savefrmticket&id=" + a, ("tid", a), ("ttype", "1"), ("state", "2"), ("priority", "1"), ("team", "1"), ("agent", "60"),
            ("editfrmsubscribers", "60|3"), ("editfrmsubscribersremove", ""), ("customfields", "1"), ("c_1", "SN-555"), ("deletedCustomFields", ""));
        Assert.False((bool)saved["Error"]!);
        Assert.False((bool)saved["ReturnValues"]!["DeleteNotification"]!);
        var closed = await PostForm(browser, "action=savefrmticket&id=" + b + "&closing=1", ("tid", b), ("state", "1"), ("agent", "-2"), ("customfields", "1"), ("c_1", "SN-777"));
        Assert.True((bool)closed["ReturnValues"]!["DeleteNotification"]!);
        Assert.Equal($"{a},1,2,1,60,1,SN-555;{b},2,1,2,,2,SN-777", fixture.Rows("SELECT t.ticketid, t.tickettypeid, t.ticketstateid, t.priorityid, t.agentid, tt.teamid, cf.data " +
            "FROM htblticket t JOIN htblticketteam tt ON tt.ticketid = t.ticketid JOIN htblticketcustomfield cf ON cf.ticketid = t.ticketid WHERE t.ticketid IN (" + a + ", " + b + ") ORDER BY t.ticketid"));
        Assert.Equal("60,3", fixture.Rows("SELECT agentid, type FROM htblticketsubscribers WHERE ticketid = " + a));

        Assert.Equal("This priority does not exist", (string)(await PostForm(browser, "action=savefrmticket&id=" + b, ("priority", "9")))["Emsg"]!);
        Assert.Equal("This custom field does not exist #77", (string)(await PostForm(browser, "action=savefrmticket&id=" + b, ("customfields", "77"), ("c_77", "x")))["Emsg"]!);
        Assert.StartsWith("You do not have access to this ticket", (string)(await PostForm(browser, "action=savefrmticket&id=999"))["Emsg"]!);
    }

    /// <summary>The ticket page's side panels: assets linked, CC users added and removed, an attachment removed from its note or from every
    /// note of the ticket, a note's time worked, the agent's follow-ups.</summary>
    [Fact]
    public async Task The_ticket_pages_assets_cc_users_attachments_time_worked_and_follow_ups_are_saved()
    {
        using var browser = _site.Browser();
        Assert.Equal(HttpStatusCode.Redirect, (await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);
        var t = Regex.Match(await (await browser.PostAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=savenewticket"),
            new MultipartFormDataContent { { new StringContent("Dock dead"), "tsubject" } })).Content.ReadAsStringAsync(), "\"Emsg\":\"(\\d+)\"").Groups[1].Value;
        fixture.Site.Sql($"INSERT INTO htblnotes (noteid, ticketid, userid, note, notetype) VALUES (200, {t}, 50, 'photo', 1), (201, {t}, 50, 'again', 1); " +
                         "INSERT INTO htblattachements (attachmentid, noteid, fileid, filename) VALUES (20, 200, 950, 'dock.jpg'), (21, 201, 950, 'dock.jpg'), (22, 201, 951, 'log.txt')");
        string Emsg(System.Text.Json.Nodes.JsonNode answer) => (string)answer["Emsg"]!;

        Assert.Equal("", Emsg(await PostForm(browser, $"action=addassettoticket&tid={t}&id=7")));
        await PostForm(browser, $"action=addassettoticket&tid={t}&id=8");
        Assert.Equal("alreadyadded", Emsg(await PostForm(browser, $"action=addassettoticket&tid={t}&id=7")));
        Assert.Equal("This asset does not exist", Emsg(await PostForm(browser, $"action=addassettoticket&tid={t}&id=99")));
        Assert.Equal("7;8", fixture.Rows($"SELECT assetid FROM htblticketasset WHERE ticketid = {t} ORDER BY assetid"));

        await PostForm(browser, $"action=addccclient&tid={t}", ("ticketid", t), ("clientid", "50,60"), ("adclientid", ""));
        Assert.Equal("Please select a user", Emsg(await PostForm(browser, $"action=addccclient&tid={t}", ("ticketid", t), ("clientid", ""))));
        Assert.Equal("50;60", fixture.Rows($"SELECT userid FROM htblticketuserrelation WHERE ticketid = {t} ORDER BY userid"));
        await PostForm(browser, $"action=removeccclient&tid={t}", ("clients", "50"));
        await PostForm(browser, $"action=deleteccuser&tid={t}&uid=60");
        Assert.Equal("", fixture.Rows($"SELECT userid FROM htblticketuserrelation WHERE ticketid = {t}"));

        await PostForm(browser, "action=deletesingleattachment&attachmentid=22");
        await PostForm(browser, "action=deleteattachment&attachmentid=20&fileid=950");                    // from both notes
        Assert.Equal("", fixture.Rows("SELECT attachmentid FROM htblattachements WHERE attachmentid IN (20, 21, 22)"));
        Assert.Equal("This attachment does not exist", Emsg(await PostForm(browser, "action=deletesingleattachment&attachmentid=22")));

        var worked = await PostForm(browser, $"action=settimeworked&id={t}&nid=201", ("remove", "remove2"), ("days", "1"), ("hours", "2"), ("minutes", "30"));
        Assert.Equal("1d 2h 30m", (string)worked["AddedRows"]![0]![0]!);
        Assert.Equal("1590", fixture.Rows("SELECT timeworked FROM htblnotes WHERE noteid = 201"));         // minutes, as the form reads them back
        Assert.Contains("Remove time worked", await browser.GetStringAsync(_site.Url($"helpdesk/HelpdeskActions.aspx?action=settimeworked&id={t}&nid=201")));
        Assert.Equal("Please enter a number", Emsg(await PostForm(browser, $"action=settimeworked&id={t}&nid=201", ("days", "x"), ("hours", "0"), ("minutes", "0"))));
        Assert.Equal("This note does not exist", Emsg(await PostForm(browser, $"action=settimeworked&id={t}&nid=100", ("days", "0"), ("hours", "1"), ("minutes", "0"))));

        // the agent's follow-ups, which the follow-ups widget reads: in 7 days, a custom 3 days, the list's dateless ones, removed
        await PostForm(browser, $"action=addfollowup&id={t}&length=7");
        Assert.Equal("7", fixture.Rows($"SELECT DATEDIFF(followupdate, CURDATE()) FROM htblfollowup WHERE ticketid = {t}"));
        await PostForm(browser, $"action=addcustomfollowup&id={t}", ("custfol", "3"));
        Assert.Equal("3", fixture.Rows($"SELECT DATEDIFF(followupdate, CURDATE()) FROM htblfollowup WHERE ticketid = {t}"));
        Assert.Equal("Please enter a number of days", Emsg(await PostForm(browser, $"action=addcustomfollowup&id={t}", ("custfol", "x"))));
        await PostForm(browser, "action=addmultifollowup&length=-1", ("ticks", $"{t}|13"));
        Assert.Equal($"13,;{t},", fixture.Rows($"SELECT ticketid, IFNULL(followupdate, '') FROM htblfollowup WHERE ticketid IN ({t}, 13) ORDER BY ticketid = {t}, ticketid"));
        await PostForm(browser, $"action=addmultifollowup&length=-3", ("ticks", $"{t}|13"));
        Assert.Equal("", fixture.Rows($"SELECT ticketid FROM htblfollowup WHERE ticketid IN ({t}, 13)"));
    }

    /// <summary>The ticket list's spam, remove-my-subscriptions, unassign and delete actions, and the ticket page's "not spam".</summary>
    [Fact]
    public async Task Tickets_are_marked_as_spam_unsubscribed_and_deleted()
    {
        using var browser = _site.Browser();
        Assert.Equal(HttpStatusCode.Redirect, (await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);
        async Task<string> NewTicket(string subject) => Regex.Match(await (await browser.PostAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=savenewticket"),
            new MultipartFormDataContent { { new StringContent(subject), "tsubject" }, { new StringContent("first words"), "tdescription" } })).Content.ReadAsStringAsync(), "\"Emsg\":\"(\\d+)\"").Groups[1].Value;
        string a = await NewTicket("Win a prize"), b = await NewTicket("Cheap pills");
        await PostForm(browser, "action=spamtickets", ("ids", a + "|" + b));
        await PostForm(browser, "action=despamify&tid=" + b);
        Assert.Equal($"{a},1;{b},0", fixture.Rows($"SELECT ticketid, spam + 0 FROM htblticket WHERE ticketid IN ({a}, {b}) ORDER BY ticketid"));

        await PostForm(browser, $"action=subscribeself", ("ticks", a + "|" + b));
        await PostForm(browser, "action=removesubscriptions", ("ids", a + "|" + b));
        Assert.Equal("", fixture.Rows($"SELECT agentid FROM htblticketsubscribers WHERE ticketid IN ({a}, {b})"));
        Assert.Equal("No ticket selected", (string)(await PostForm(browser, "action=removesubscriptions", ("ids", "")))["Emsg"]!);

        fixture.Site.Sql($"UPDATE htblticket SET agentid = 60 WHERE ticketid IN ({a}, {b})");                   // Ann's tickets
        await PostForm(browser, "action=unassignall", ("ticks", a + "|" + b));
        Assert.Equal(",", fixture.Rows($"SELECT GROUP_CONCAT(IFNULL(agentid, '')) FROM htblticket WHERE ticketid IN ({a}, {b})"));
        Assert.Equal("No ticket selected", (string)(await PostForm(browser, "action=unassignall", ("ticks", "")))["Emsg"]!);

        Assert.Equal("2", (string)(await PostForm(browser, "action=deletetickets", ("ids", a + "|" + b)))["Emsg"]!);
        Assert.Equal("", fixture.Rows($"SELECT ticketid FROM htblticket WHERE ticketid IN ({a}, {b}) UNION SELECT ticketid FROM htblnotes WHERE ticketid IN ({a}, {b})"));
        Assert.StartsWith("You do not have access to this ticket", (string)(await PostForm(browser, "action=deletetickets", ("ids", a)))["Emsg"]!);
    }

    /// <summary>The user settings page's "Change personal signature" dialog: saved as the agent's footer, which the dialog shows again;
    /// refused while the helpdesk does not let agents set their own.</summary>
    [Fact]
    public async Task The_personal_signature_is_saved_when_agents_may_set_their_own()
    {
        using var browser = _site.Browser();
        Assert.Equal(HttpStatusCode.Redirect, (await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);
        Assert.False((bool)(await PostForm(browser, "action=changefooter", ("footertext", "<p>Kind regards, <b>Desk</b></p>")))["Error"]!);
        Assert.Contains("Kind regards, &lt;b&gt;Desk&lt;/b&gt;", await browser.GetStringAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=changefooter")));
        fixture.Site.Sql("UPDATE htblsettings SET personalfooter = 0");
        try { Assert.Equal("You are not allowed to change your signature", (string)(await PostForm(browser, "action=changefooter", ("footertext", "x")))["Emsg"]!); }
        finally { fixture.Site.Sql("UPDATE htblsettings SET personalfooter = 1"); }
        Assert.Equal("<p>Kind regards, <b>Desk</b></p>", fixture.Rows("SELECT footer FROM htblagents JOIN htblusers ON htblusers.userid = htblagents.userid WHERE username = 'Unauthenticated'"));
    }
}
