using System.Net;

namespace WebConsole.Tests;

public class HelpdeskSavesFixture : IDisposable
{
    // the knowledge base categories are cached when the application starts, so they are in the database before it
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr6c", true,
        "UPDATE htblsettings SET kbenabled = 1, kbagentonly = 0;" +
        "INSERT INTO htblknowledgebasecategories (kbcatid, name, useraccess) VALUES (1, 'Network', 1), (2, 'Mail', 1);");

    public HelpdeskSavesFixture()
    {
        // the built-in admin is an agent; tickets 10 and 11 open, 12 closed; ticket 10's notes carry two files; Ann subscribes to 10 and 11
        Site.Sql("INSERT INTO htblagents (userid, active) SELECT userid, 1 FROM htblusers WHERE username = 'Unauthenticated'");
        Site.Sql("INSERT INTO htblticketstates (ticketstateid, statename, color, isdefault) VALUES (1, 'Closed', '#9e9e9e', 0), (2, 'Open', '#4caf50', 1)");
        Site.Sql("REPLACE INTO htbltickettypes (tickettypeid, typename, icon) VALUES (1, 'Incident', 'incident.png')");
        Site.Sql("INSERT INTO htblusers (userid, username, userdomain, name) VALUES (50, 'jdoe', 'CORP', 'John Doe'), (60, 'asmith', 'CORP', 'Ann Smith')");
        Site.Sql("INSERT INTO htblagents (userid, active) VALUES (60, 1)");
        Site.Sql("INSERT INTO htblticket (ticketid, subject, date, fromuserid, tickettypeid, ticketstateid) VALUES (10, 'VPN drops', '2026-03-01 08:00:00', 50, 1, 2), " +
                 "(11, 'Mail slow', '2026-03-01 08:00:00', 50, 1, 2), (12, 'Old printer', '2026-03-01 08:00:00', 50, 1, 1)");
        Site.Sql("INSERT INTO htblnotes (noteid, ticketid, userid, note, notetype) VALUES (100, 10, 50, 'VPN drops every hour', 3), (101, 10, 50, 'Restarted', 1)");
        Site.Sql("INSERT INTO htblfiles (fileid, uid, bithash, data) VALUES (900, 'u900', 'h900', 'log'), (901, 'u901', 'h901', 'png')");
        Site.Sql("INSERT INTO htblattachements (attachmentid, noteid, fileid, filename) VALUES (5, 100, 900, 'vpn.log'), (6, 101, 901, 'error.png')");
        Site.Sql("INSERT INTO htblticketsubscribers (ticketid, agentid, type) VALUES (10, 60, 1), (11, 60, 1)");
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

/// <summary>The helpdesk's saves WR-6 wrote last: the ticket list's saved filters, the SLA, personal and subscription actions, and the
/// knowledge base's article from a ticket and an article's translations, posted as the pages' scripts post them.</summary>
public class HelpdeskSavesTests(HelpdeskSavesFixture fixture) : IClassFixture<HelpdeskSavesFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    private async Task<HttpClient> SignedIn()
    {
        var browser = _site.Browser();
        Assert.Equal(HttpStatusCode.Redirect, (await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);
        return browser;
    }

    private async Task<string> Post(HttpClient browser, string path, params (string, string)[] form)
    {
        var answer = await browser.PostAsync(_site.Url(path), new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))));
        var text = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, text);
        return text;
    }

    private async Task<string> Page(HttpClient browser, string path)
    {
        var answer = await browser.GetAsync(_site.Url(path));
        var text = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, text);
        return text;
    }

    private async Task<int> OpenTab(HttpClient browser, string link)
    {
        var answer = await browser.GetAsync(_site.Url("helpdesk/Tickets.aspx?" + link));
        Assert.Equal(HttpStatusCode.Redirect, answer.StatusCode);
        return int.Parse(answer.Headers.Location!.OriginalString.Split("fid=")[1]);
    }

    [Fact]
    public async Task A_tab_saved_as_a_filter_is_listed_reopened_with_its_items_renamed_deleted_and_reordered()
    {
        using var browser = await SignedIn();
        await Page(browser, "helpdesk/Tickets.aspx");
        var closed = await OpenTab(browser, "tst=1");
        var search = await OpenTab(browser, "srch=VPN");
        Assert.Matches("\"AddedRows\":\\[\\[\\d+,\"Closed &lt;old&gt;\"\\]\\]", await Post(browser, $"helpdesk/HelpdeskActions2.aspx?action=addcustomfilter&fid={closed}",
            ("overwritefilter", "0"), ("title", "Closed <old>")));
        await Post(browser, $"helpdesk/HelpdeskActions2.aspx?action=addcustomfilter&fid={search}", ("overwritefilter", "0"), ("title", "VPN"));
        var ids = fixture.Rows("SELECT filterid FROM htblcustomticketfilters ORDER BY filterid").Split(';');
        // saved over the agent's own filter: the same id, the new title
        Assert.Contains($"[[{ids[1]},\"VPN tickets\"]]", await Post(browser, $"helpdesk/HelpdeskActions2.aspx?action=addcustomfilter&fid={search}",
            ("overwritefilter", ids[1]), ("title", "VPN tickets")));
        Assert.Equal($"{ids[0]},Closed <old>,,0;{ids[1]},VPN tickets,VPN,0", fixture.Rows("SELECT filterid, title, search, alltickets + 0 FROM htblcustomticketfilters ORDER BY filterid"));
        Assert.Equal("1,1", fixture.Rows($"SELECT type, itemid FROM htblcustomticketfilteritems WHERE filterid = {ids[0]}"));
        Assert.Contains($"\"Emsg\":\"{closed}\"", await Post(browser, "helpdesk/HelpdeskActions2.aspx?action=checkfilteropen", ("filterid", ids[0])));

        // another session reopens the saved tabs with their items; the master lists the filters
        using var other = await SignedIn();
        var list = await Page(other, $"helpdesk/Tickets.aspx?fid={closed}");
        Assert.Contains("Old printer", list);
        Assert.DoesNotContain("Mail slow", list);
        Assert.Contains($"<li data-id=\"{ids[1]}\" data-edit=\"1\">VPN tickets", list);

        Assert.Contains("\"Emsg\":\"Old ones\"", await Post(other, $"helpdesk/HelpdeskActions.aspx?action=renamefiler&fid={ids[0]}", ("newtitle", "Old ones")));
        Assert.Contains("\"AddedRows\":[[" + ids[0] + ",\"Old ones\"]]", await Post(other, $"helpdesk/HelpdeskActions2.aspx?action=refreshsessionfilter&fid={closed}"));
        await Post(other, $"helpdesk/HelpdeskActions2.aspx?action=delcustomticketfilter&id={ids[1]}&fid={search}");
        Assert.Equal(ids[0], fixture.Rows("SELECT filterid FROM htblcustomticketfilters"));
        Assert.Equal("", fixture.Rows($"SELECT type FROM htblcustomticketfilteritems WHERE filterid = {ids[1]}"));
        Assert.Contains("Mail slow", await Page(other, $"helpdesk/Tickets.aspx?fid={search}"));   // its tab shows the open tickets again

        // the tabs dragged into another order are numbered in it: the saved filter's tab comes first
        await Post(other, "helpdesk/HelpdeskActions2.aspx?action=changefiltersorder", ("order", $"{closed},0"));
        Assert.StartsWith($"0,{ids[0]}", fixture.Rows("SELECT tabid, filterid FROM htblfiltertabs ORDER BY tabid"));
        Assert.Contains("Old printer", await Page(other, "helpdesk/Tickets.aspx?fid=0"));
    }

    [Theory]
    [InlineData("helpdesk/HelpdeskActions2.aspx?action=addcustomfilter&fid=0", "title", "", "Please enter a title")]
    [InlineData("helpdesk/HelpdeskActions2.aspx?action=addcustomfilter&fid=77", "title", "Mine", "Unknown filter tab")]
    [InlineData("helpdesk/HelpdeskActions.aspx?action=renamefiler&fid=999", "newtitle", "Other", "This filter does not exist")]
    [InlineData("helpdesk/HelpdeskActions2.aspx?action=delcustomticketfilter&id=999", "x", "", "This filter does not exist")]
    [InlineData("helpdesk/HelpdeskActions2.aspx?action=changefiltersorder", "order", "0,77", "Unknown filter tab")]
    public async Task A_filter_save_with_a_mistake_answers_an_error(string path, string field, string value, string error)
    {
        using var browser = await SignedIn();
        await Page(browser, "helpdesk/Tickets.aspx");
        Assert.Contains("\"Error\":true,\"Emsg\":\"" + error + "\"", await Post(browser, path, (field, value)));
    }

    [Fact]
    public async Task The_sla_personal_and_subscription_actions_save_what_the_ticket_page_shows()
    {
        using var browser = await SignedIn();
        await Post(browser, "helpdesk/HelpdeskActions.aspx?action=customsla", ("AssetIDS", "{\"10\":\"\",\"11\":\"\"}"), ("slaname", "Gold"), ("hours", "0"),
            ("sladay1", "0"), ("slahour1", "4"), ("slaminute1", "0"), ("sladay2", "2"), ("slahour2", "0"), ("slaminute2", "30"));   // from the tickets' date
        Assert.Equal("Gold,2026-03-01 12:00,2026-03-03 08:30,0;Gold,2026-03-01 12:00,2026-03-03 08:30,0",
            fixture.Rows("SELECT slaname, DATE_FORMAT(slainitial, '%Y-%m-%d %H:%i'), DATE_FORMAT(slaresolved, '%Y-%m-%d %H:%i'), resolvecalc + 0 FROM htblticket WHERE ticketid IN (10, 11) ORDER BY ticketid"));
        await Post(browser, "helpdesk/HelpdeskActions.aspx?action=changesla", ("AssetIDS", "{\"10\":\"\",\"12\":\"\"}"), ("sladay", "1"), ("slahour", "0"), ("slaminute", "0"));
        Assert.Equal("1,2026-03-03 08:30;,", fixture.Rows("SELECT TIMESTAMPDIFF(HOUR, NOW(), slainitial) >= 23, DATE_FORMAT(slaresolved, '%Y-%m-%d %H:%i') FROM htblticket WHERE ticketid IN (10, 12) ORDER BY ticketid"));
        await Post(browser, "helpdesk/HelpdeskActions.aspx?action=removesla", ("ticks", "11"));
        Assert.Equal(",,", fixture.Rows("SELECT slaname, slainitial, slaresolved FROM htblticket WHERE ticketid = 11"));

        await Post(browser, "helpdesk/HelpdeskActions.aspx?action=setpersonal&type=1", ("ids", "10|11"));
        await Post(browser, "helpdesk/HelpdeskActions.aspx?action=setpersonal&type=0", ("ids", "11"));
        Assert.Equal("10,1;11,0", fixture.Rows("SELECT ticketid, ispersonal + 0 FROM htblticket WHERE ticketid IN (10, 11) ORDER BY ticketid"));

        var sid = fixture.Rows("SELECT subscriberid FROM htblticketsubscribers WHERE ticketid = 10");
        await Post(browser, $"helpdesk/HelpdeskActions.aspx?action=altersubscription&id={sid}&type=3");
        await Post(browser, $"helpdesk/HelpdeskActions.aspx?action=altersubscription&id={fixture.Rows("SELECT subscriberid FROM htblticketsubscribers WHERE ticketid = 11")}&type=0");
        Assert.Equal("10,3", fixture.Rows("SELECT ticketid, type FROM htblticketsubscribers"));

        var ticket = await Page(browser, "helpdesk/ticket.aspx?tid=10");
        Assert.Contains("var Isetpersonal = '1' === '1';", ticket);
        Assert.Matches($"<tr data-sid=\"{sid}\" data-uid=\"60\">", ticket);
        Assert.DoesNotContain("$('#removesla').hide();", ticket);   // the ticket has an SLA
        Assert.Contains("$('#removesla').hide();", await Page(browser, "helpdesk/ticket.aspx?tid=11"));
    }

    [Theory]
    [InlineData("customsla", "hours", "1", "Business hours are not set up")]
    [InlineData("customsla", "slaname", "", "Please enter a name")]
    [InlineData("changesla", "sladay", "x", "Please enter a number")]
    [InlineData("altersubscription&id=999&type=2", "x", "", "This subscription does not exist")]
    [InlineData("setpersonal&type=1", "ids", "", "No ticket selected")]
    public async Task A_ticket_save_with_a_mistake_answers_an_error(string action, string field, string value, string error)
    {
        using var browser = await SignedIn();
        var form = new Dictionary<string, string> { ["AssetIDS"] = "{\"12\":\"\"}", ["slaname"] = "Silver", ["hours"] = "0", ["sladay1"] = "1", ["slahour1"] = "0", ["slaminute1"] = "0",
            ["sladay2"] = "1", ["slahour2"] = "0", ["slaminute2"] = "0", ["sladay"] = "1", ["slahour"] = "0", ["slaminute"] = "0" };
        form[field] = value;
        Assert.Contains("\"Error\":true,\"Emsg\":\"" + error + "\"", await Post(browser, "helpdesk/HelpdeskActions.aspx?action=" + action, form.Select(f => (f.Key, f.Value)).ToArray()));
        Assert.Equal("", fixture.Rows("SELECT slaname FROM htblticket WHERE ticketid = 12 AND slaname IS NOT NULL"));
    }

    [Fact]
    public async Task The_ticket_pages_sla_dialogs_show_the_time_left_and_overdue()
    {
        // 13 counts its initial response 4 hours ahead, 14 its resolve time 90 minutes past (T-SQL's datetime - GETDATE())
        fixture.Site.Sql("INSERT INTO htblticket (ticketid, subject, fromuserid, tickettypeid, ticketstateid, slaname, slainitial, slaresolved, resolvecalc) VALUES " +
                         "(13, 'Disk full', 50, 1, 2, 'Gold', NOW() + INTERVAL 14430 SECOND, NOW() + INTERVAL 1 DAY, 0), (14, 'No sound', 50, 1, 2, 'Bronze', NOW(), NOW() - INTERVAL 5430 SECOND, 1)");
        using var browser = await SignedIn();
        var initial = await Page(browser, "helpdesk/HelpdeskActions.aspx?action=changesla&one=1&id=13");
        Assert.Contains("style=\"color: var(--text-primary);\">\r\n                Gold:", initial);
        Assert.Contains("margin-right: 2px;\">0d 4h 0m</b>", initial);
        var overdue = await Page(browser, "helpdesk/HelpdeskActions.aspx?action=customsla&one=1&id=14");
        Assert.Contains("style=\"color: var(--text-danger);\">\r\n                Bronze:", overdue);
        Assert.Contains("margin-right: 2px;\">- 0d 1h 30m</b>", overdue);
        Assert.Contains("This ticket does not have an SLA.", await Page(browser, "helpdesk/HelpdeskActions.aspx?action=changesla&one=1&id=12"));
    }

    [Fact]
    public async Task An_article_made_from_a_ticket_keeps_its_files_and_a_translation_shows_on_its_page()
    {
        using var browser = await SignedIn();
        await Page(browser, "Knowledgebase/Default.aspx");
        Assert.Contains("value=\"VPN drops\"", await Page(browser, "Knowledgebase/KnowledgebasePageActions.aspx?action=addknowledgebytick&tick=10"));
        using var form = new MultipartFormDataContent { { new StringContent("VPN drops: fix"), "title" }, { new StringContent("Reinstall the client"), "text" },
            { new StringContent("1"), "category" }, { new StringContent("|||901"), "filestodelete" }, { new ByteArrayContent("step 1"u8.ToArray()), "kbfiles", "steps.txt" } };
        var answer = await (await browser.PostAsync(_site.Url("Knowledgebase/KnowledgebasePageActions.aspx?action=addknowledgebytick&tick=10"), form)).Content.ReadAsStringAsync();
        var kbid = fixture.Rows("SELECT kbid FROM htblknowledgebase WHERE title = 'VPN drops: fix'");
        Assert.Contains($"\"AddedRows\":[[1,{kbid}]]", answer);
        Assert.Equal("steps.txt;vpn.log", fixture.Rows($"SELECT filename FROM htblknowledgebaseattachments WHERE kbid = {kbid} ORDER BY filename"));   // error.png left out

        await Post(browser, $"Knowledgebase/KnowledgebasePageActions.aspx?action=editkblang&id={kbid}", ("id", kbid), ("lang0", "VPN drops: the fix"), ("lang0x", "Reinstall the client"),
            ("lang1", "VPN valt weg"), ("lang1x", "Installeer de client opnieuw"));
        Assert.Equal("0,VPN drops: the fix,;1,VPN valt weg,Installeer de client opnieuw",
            fixture.Rows($"SELECT languageid, title, message FROM htblknowledgebasetranslations WHERE kbid = {kbid} ORDER BY languageid"));
        Assert.Contains(">VPN drops: the fix</h1>", await Page(browser, $"Knowledgebase/Default.aspx?kbid={kbid}"));
        Assert.Contains("value=\"VPN valt weg\"", await Page(browser, $"Knowledgebase/KnowledgebasePageActions.aspx?action=editkblang&id={kbid}"));
    }

    [Theory]
    [InlineData("addknowledgebytick&tick=999", "title", "Ghost", "You do not have access to this ticket")]
    [InlineData("addknowledgebytick&tick=11", "title", "", "Please enter a title")]
    [InlineData("editkblang", "id", "999", "Article not found")]
    public async Task A_knowledge_base_save_with_a_mistake_answers_an_error(string action, string field, string value, string error)
    {
        using var browser = await SignedIn();
        var form = new Dictionary<string, string> { ["title"] = "Mail", ["text"] = "x", ["category"] = "2", ["id"] = "1" };
        form[field] = value;
        Assert.Contains("\"Error\":true,\"Emsg\":\"" + error + "\"", await Post(browser, "Knowledgebase/KnowledgebasePageActions.aspx?action=" + action, form.Select(f => (f.Key, f.Value)).ToArray()));
        Assert.Equal("", fixture.Rows("SELECT kbid FROM htblknowledgebase WHERE title IN ('Ghost', 'Mail')"));
    }
}
