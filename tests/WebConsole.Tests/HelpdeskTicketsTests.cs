using System.Net;
using System.Text.RegularExpressions;

namespace WebConsole.Tests;

public class HelpdeskFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_helpdesk", true);

    public HelpdeskFixture()
    {
        // the built-in admin is an agent; a user raised an open and a closed ticket (state 1 is closed)
        Site.Sql("INSERT INTO htblagents (userid, active) SELECT userid, 1 FROM htblusers WHERE username = 'Unauthenticated'");
        Site.Sql("INSERT INTO htblticketstates (ticketstateid, statename, color, isdefault) VALUES (1, 'Closed', '#9e9e9e', 0), (2, 'Open', '#4caf50', 1)");
        Site.Sql("REPLACE INTO htbltickettypes (tickettypeid, typename, icon) VALUES (1, 'Incident', 'incident.png')");
        Site.Sql("INSERT INTO htblusers (userid, username, userdomain, name) VALUES (50, 'jdoe', 'CORP', 'John Doe')");
        Site.Sql("INSERT INTO htblticket (ticketid, subject, fromuserid, tickettypeid, ticketstateid) VALUES (1, 'Printer jams', 50, 1, 2), (2, 'Old closed one', 50, 1, 1)");
        Site.Sql("INSERT INTO htblticket (ticketid, subject, fromuserid, tickettypeid, ticketstateid, spam) VALUES (3, 'Cheap watches', 50, 1, 2, 1)");
        // the agent planned a visit for the open ticket today, and one last month
        Site.Sql("INSERT INTO htbleventtypes (eventtypeid, name, color) VALUES (1, 'Visit', '#2196f3')");
        Site.Sql("INSERT INTO htblschedule (scheduleid, title, description, date, enddate, typeid, createdby, ticketid) VALUES " +
                 "(1, 'Fix printer', 'bring toner', NOW(), NOW() + INTERVAL 1 HOUR, 1, 1, 1), (2, 'Old visit', '', NOW() - INTERVAL 40 DAY, NOW() - INTERVAL 40 DAY + INTERVAL 1 HOUR, 1, 1, NULL)");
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

/// <summary>The helpdesk on its master: a new ticket, the ticket list's filter tabs and the tickets each shows an agent, the ticket page,
/// its note and state actions, the calendar with the events planned for tickets, and the editor's picture upload.</summary>
public class HelpdeskTicketsTests(HelpdeskFixture fixture) : IClassFixture<HelpdeskFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    private async Task<HttpClient> SignedIn()
    {
        var browser = _site.Browser();
        Assert.Equal(HttpStatusCode.Redirect, (await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);
        return browser;
    }

    private static string[] Subjects(string page) =>
        Regex.Matches(page, "class=\"subject\"><a href=\"/helpdesk/ticket.aspx\\?tid=\\d+\">([^<]*)<").Select(m => m.Groups[1].Value).OrderBy(s => s).ToArray();

    [Fact]
    public async Task The_first_tab_lists_the_open_tickets_on_the_helpdesk_master()
    {
        using var browser = await SignedIn();
        var page = await browser.GetStringAsync(_site.Url("helpdesk/Tickets.aspx"));
        Assert.Contains("_hdmenubar\" class=\"menubar\"", page); // the helpdesk master's menu bar
        Assert.Contains("data-amount=\"1\"", page);
        Assert.Equal(new[] { "Printer jams" }, Subjects(page));
        Assert.Contains("style=\"background-color: #4caf50;\">Open</span>", page);
    }

    [Theory]
    [InlineData("all=1", new[] { "Old closed one", "Printer jams" })] // every state, never spam
    [InlineData("tst=1", new[] { "Old closed one" })]                 // a state picked by the link
    [InlineData("srch=printer", new[] { "Printer jams" })]
    [InlineData("uid=51", new string[0])]                             // another user's tickets: none
    public async Task A_link_opens_a_new_tab_with_its_filter(string link, string[] expected)
    {
        using var browser = await SignedIn();
        var answer = await browser.GetAsync(_site.Url("helpdesk/Tickets.aspx?" + link));
        Assert.Equal(HttpStatusCode.Redirect, answer.StatusCode);
        var tab = answer.Headers.Location!.OriginalString;
        Assert.Matches("helpdesk/Tickets.aspx\\?fid=[1-9]", tab);
        Assert.Equal(expected, Subjects(await browser.GetStringAsync(_site.Url(tab.TrimStart('/')))));
    }

    [Fact]
    public async Task A_tabs_filter_panel_is_written_into_the_page_in_the_scripts_groups()
    {
        using var browser = await SignedIn();
        var tab = (await browser.GetAsync(_site.Url("helpdesk/Tickets.aspx?tst=1&type=1&srch=old"))).Headers.Location!.OriginalString;
        var page = await browser.GetStringAsync(_site.Url(tab.TrimStart('/')));
        var panel = await browser.GetStringAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=getcustomfilter&istab=1&id=" + tab.Split('=')[1]));
        Assert.Matches("^\\{\"Error\":false,\"Emsg\":\"-2\",\"AddedRows\":\\[\\[-2,\"\",\"\",\"000000000,\\w+,desc,100\"\\],\\[\"1\"\\],\\[\"1\"\\],(\\[\\],){7}\\[\"old\"\\],\\[\"\"\\]\\]", panel);
        Assert.Contains("setFilterContinued('" + panel + "'", page); // the panel the page starts with: ticked state 1 and type 1, the search
    }

    [Fact]
    public async Task A_ticket_made_on_the_new_ticket_form_is_in_the_list_with_its_description()
    {
        using var browser = await SignedIn();
        var form = await browser.GetStringAsync(_site.Url("helpdesk/NewTicket.aspx?uid=50"));
        Assert.Contains("action=\"/helpdesk/HelpdeskActions.aspx?action=savenewticket\"", form);
        Assert.Contains("John Doe", form); // the user the ticket is for

        var saved = await browser.PostAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=savenewticket"), new MultipartFormDataContent
        {
            { new StringContent("Monitor flickers"), "tsubject" }, { new StringContent("<p>since <b>Monday</b></p>"), "tdescription" },
            { new StringContent("1"), "ttype" }, { new StringContent("50"), "clientconcerning" },
        });
        var id = Regex.Match(await saved.Content.ReadAsStringAsync(), "\"Error\":false,\"Emsg\":\"(\\d+)\"").Groups[1].Value;
        Assert.NotEqual("", id);
        Assert.Contains("Monitor flickers", Subjects(await browser.GetStringAsync(_site.Url("helpdesk/Tickets.aspx")))); // open: the default state
        var ticket = await browser.GetStringAsync(_site.Url("helpdesk/ticket.aspx?tid=" + id));
        Assert.Contains("<p>since <b>Monday</b></p>", ticket);
        _site.Sql("DELETE FROM htblticket WHERE subject = 'Monitor flickers'");
    }

    [Theory]
    [InlineData("  ", "1", "Please fill in a subject")]
    [InlineData("Broken", "9", "This ticket type does not exist")]
    public async Task A_new_ticket_with_a_mistake_is_refused(string subject, string type, string error)
    {
        using var browser = await SignedIn();
        var saved = await browser.PostAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=savenewticket"),
            new FormUrlEncodedContent(new Dictionary<string, string> { ["tsubject"] = subject, ["tdescription"] = "x", ["ttype"] = type }));
        Assert.Contains("\"Error\":true,\"Emsg\":\"" + error + "\"", await saved.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task The_agent_opens_a_ticket_adds_a_note_and_closes_it()
    {
        using var browser = await SignedIn();
        var page = await browser.GetStringAsync(_site.Url("helpdesk/ticket.aspx?tid=1"));
        Assert.Contains("<title>#1: Printer jams</title>", page);
        Assert.Contains("action=\"HelpdeskActions2.aspx?action=sendmessage&tid=1\"", page);

        var note = await browser.PostAsync(_site.Url("helpdesk/HelpdeskActions2.aspx?action=sendmessage&tid=1"),
            new FormUrlEncodedContent(new Dictionary<string, string> { ["txtmail"] = "<p>Replaced the <b>toner</b></p>", ["notetype"] = "2" }));
        Assert.Contains("\"Error\":false", await note.Content.ReadAsStringAsync());
        Assert.Contains("class=\"notetext\" data-noteid=\"", page = await browser.GetStringAsync(_site.Url("helpdesk/ticket.aspx?tid=1")));
        Assert.Contains("<p>Replaced the <b>toner</b></p>", page);
        Assert.Contains("<p>Replaced the <b>toner</b></p>", await browser.GetStringAsync(_site.Url("helpdesk/TicketNotes.aspx?tid=1&p=1"))); // the notes' pages
        Assert.DoesNotContain("toner", await browser.GetStringAsync(_site.Url("helpdesk/TicketNotes.aspx?tid=1&p=2")));

        var closed = await browser.PostAsync(_site.Url("helpdesk/HelpdeskActions2.aspx?action=changestates&onlyown=0&state=1"),
            new FormUrlEncodedContent(new Dictionary<string, string> { ["change"] = "{\"1\":1}" }));
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\",\"AddedRows\":[[\"Closed\",\"background-color: #9e9e9e;\",1]],\"ErrorType\":\"\"}", await closed.Content.ReadAsStringAsync());
        Assert.Empty(Subjects(await browser.GetStringAsync(_site.Url("helpdesk/Tickets.aspx")))); // the open tickets: none left
        _site.Sql("UPDATE htblticket SET ticketstateid = 2 WHERE ticketid = 1");
    }

    [Theory]
    [InlineData("sendmessage&tid=1", "txtmail", " ", "The note is empty")]
    [InlineData("sendmessage&tid=404", "txtmail", "hello", "You do not have access to this ticket")]
    [InlineData("changestates&onlyown=0&state=99", "change", "{\"1\":1}", "This state does not exist")]
    public async Task A_ticket_action_with_a_mistake_answers_an_error(string action, string field, string value, string error)
    {
        using var browser = await SignedIn();
        var answer = await browser.PostAsync(_site.Url("helpdesk/HelpdeskActions2.aspx?action=" + action),
            new FormUrlEncodedContent(new Dictionary<string, string> { [field] = value }));
        var json = await answer.Content.ReadAsStringAsync();
        Assert.Contains("\"Error\":true", json);
        Assert.Contains(error, json);
    }

    [Fact]
    public async Task A_ticket_the_user_may_not_see_goes_to_the_list()
    {
        using var browser = await SignedIn();
        var answer = await browser.GetAsync(_site.Url("helpdesk/ticket.aspx?tid=404"));
        Assert.Equal(HttpStatusCode.Redirect, answer.StatusCode);
        Assert.EndsWith("/helpdesk/Tickets.aspx?notAllowed=true", answer.Headers.Location!.OriginalString);
    }

    [Fact]
    public async Task The_calendar_shows_the_visit_planned_for_the_ticket()
    {
        using var browser = await SignedIn();
        var calendar = await browser.GetStringAsync(_site.Url("Calendar/Default.aspx"));
        Assert.Contains("Calendar/CalendarActions.aspx?action=schedule", calendar);
        Assert.Contains("_hdmenubar\" class=\"menubar\"", calendar); // on the helpdesk master

        var now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        var week = await browser.PostAsync(_site.Url("Calendar/CalendarActions.aspx?action=schedule&search=&types=&agents=&teams="),
            new FormUrlEncodedContent(new Dictionary<string, string> { ["start"] = (now - 86400000).ToString(), ["end"] = (now + 86400000).ToString(), ["mode"] = "agendaWeek" }));
        var events = await week.Content.ReadAsStringAsync();
        Assert.Contains("{\"id\":1,\"title\":\"Fix printer\",\"allDay\":false,", events);
        Assert.Contains("\"color\":\"#2196f3\",\"ticketid\":1,", events);
        Assert.DoesNotContain("Old visit", events);

        var dialog = await browser.GetStringAsync(_site.Url("Calendar/CalendarActions.aspx?action=scheduleinfo&id=1"));
        Assert.Contains("value=\"Fix printer\"", dialog);
        Assert.Contains("Printer jams", dialog); // the ticket the visit is for
    }

    [Fact]
    public async Task The_print_view_shows_the_ticket_its_user_and_planned_visit()
    {
        using var browser = await SignedIn();
        var print = await browser.GetStringAsync(_site.Url("helpdesk/PrintPreview.aspx?tid=1"));
        Assert.Contains("<span>Printer jams</span></h2>", print);
        Assert.Contains("John Doe", print);
        Assert.Contains("Fix printer", print);
        var missing = await browser.GetAsync(_site.Url("helpdesk/PrintPreview.aspx?tid=404"));
        Assert.EndsWith("/helpdesk/Tickets.aspx?notAllowed=true", missing.Headers.Location!.OriginalString);
    }

    [Fact]
    public async Task The_calendar_refuses_a_view_it_does_not_know()
    {
        using var browser = await SignedIn();
        Assert.Equal(HttpStatusCode.InternalServerError, (await browser.GetAsync(_site.Url("Calendar/Default.aspx?view=year"))).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await browser.GetAsync(_site.Url("Calendar/Default.aspx?view=month"))).StatusCode);
    }

    [Fact]
    public async Task The_editor_takes_a_picture_and_refuses_other_files()
    {
        using var browser = await SignedIn();
        var form = await browser.GetStringAsync(_site.Url("cleditor/CleditorActions.aspx?action=imgupload&in=imgfile&bn=imgbtn"));
        Assert.Contains("name=\"imgfile\" type=\"file\"", form);

        var picture = new ByteArrayContent(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' });
        var saved = await browser.PostAsync(_site.Url("cleditor/CleditorActions.aspx?action=imgupload&in=imgfile"), new MultipartFormDataContent { { picture, "imgfile", "dot.png" } });
        var address = await saved.Content.ReadAsStringAsync();
        Assert.Matches("^/helpdesk/editorimages/[0-9a-f]{32}\\.png$", address);
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, await browser.GetByteArrayAsync(_site.Url(address.TrimStart('/'))));

        var program = await browser.PostAsync(_site.Url("cleditor/CleditorActions.aspx?action=imgupload&in=imgfile"),
            new MultipartFormDataContent { { new ByteArrayContent(new byte[] { 0x4d, 0x5a }), "imgfile", "run.exe" } });
        Assert.Equal(HttpStatusCode.BadRequest, program.StatusCode);
    }

    [Fact]
    public async Task A_tab_that_does_not_exist_goes_back_to_the_first()
    {
        using var browser = await SignedIn();
        var answer = await browser.GetAsync(_site.Url("helpdesk/Tickets.aspx?fid=29"));
        Assert.Equal(HttpStatusCode.Redirect, answer.StatusCode);
        Assert.EndsWith("/helpdesk/Tickets.aspx", answer.Headers.Location!.OriginalString);
    }

    private async Task<(HttpStatusCode, string)> Calendar(HttpClient browser, string query, string form = "x=1")
    {
        var answer = await browser.PostAsync(_site.Url("Calendar/CalendarActions.aspx?" + query), new StringContent(form, System.Text.Encoding.ASCII, "application/x-www-form-urlencoded"));
        return (answer.StatusCode, await answer.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task A_calendar_event_is_dragged_resized_and_copied()
    {
        _site.Sql("INSERT INTO htblschedule (scheduleid, title, date, enddate, createdby) VALUES (20, 'Audit', '2030-01-01 10:00', '2030-01-01 11:00', 1), (21, 'Done', '2020-01-01 10:00', '2020-01-01 11:00', 1)");
        _site.Sql("INSERT INTO htblscheduleagents (ScheduleID, AgentID, editAllowed) VALUES (20, 1, 1)");
        using var browser = await SignedIn();
        Assert.Equal((HttpStatusCode.OK, "1"), await Calendar(browser, "action=eventdrop", "id=20&days=1&minutes=30&allday=0"));
        Assert.Equal((HttpStatusCode.OK, "0"), await Calendar(browser, "action=eventresize", "id=21&days=0&minutes=60&allday=0"));   // over: greyed
        Assert.Equal((HttpStatusCode.OK, "1"), await Calendar(browser, "action=dragcopy", "id=20&days=7&minutes=0&allday=1"));
        Assert.Equal("2030-01-02 10:30|2030-01-02 11:30;2020-01-01 10:00|2020-01-01 12:00;2030-01-09 10:30|2030-01-09 11:30", fixture.Rows(
            "SELECT CONCAT(DATE_FORMAT(date, '%Y-%m-%d %H:%i'), '|', DATE_FORMAT(enddate, '%Y-%m-%d %H:%i')) FROM htblschedule WHERE title IN ('Audit', 'Done') ORDER BY scheduleid"));
        Assert.Equal("1", fixture.Rows("SELECT COUNT(*) FROM htblscheduleagents WHERE ScheduleID = (SELECT MAX(scheduleid) FROM htblschedule)"));
    }

    [Fact]
    public async Task A_calendar_event_is_taken_over_by_a_leader_and_deleted_from_the_calendar_and_the_ticket()
    {
        _site.Sql("INSERT INTO htblusers (userid, username, userdomain, name) VALUES (61, 'bwest', 'CORP', 'Bo West'); INSERT INTO htblagents (userid, active) VALUES (61, 1)");
        _site.Sql("INSERT INTO htblteams (teamid, teamname, leaderid) VALUES (9, 'Field', 1); INSERT INTO htblagentteam (agentid, teamid) VALUES (61, 9)");
        _site.Sql("INSERT INTO htblschedule (scheduleid, title, date, enddate, createdby) VALUES (30, 'Visit A', '2030-03-01 10:00', '2030-03-01 11:00', 61), (31, 'Visit B', '2030-03-02 10:00', '2030-03-02 11:00', 1)");
        using var browser = await SignedIn();
        Assert.Equal(HttpStatusCode.OK, (await Calendar(browser, "action=makemecreator&eventid=30")).Item1);
        Assert.Equal("1", fixture.Rows("SELECT createdby FROM htblschedule WHERE scheduleid = 30"));
        // now its own: no team of another creator to lead
        Assert.Equal((HttpStatusCode.BadRequest, "You do not have the permission to change this event"), await Calendar(browser, "action=makemecreator&eventid=30"));

        Assert.Equal(HttpStatusCode.OK, (await Calendar(browser, "action=deleteevent&id=30")).Item1);
        Assert.Equal((HttpStatusCode.BadRequest, "This event does not exist"), await Calendar(browser, "action=deleteevent&id=30"));
        var task = await browser.PostAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=removetask&schedid=31"), new StringContent(""));
        Assert.Contains("\"Error\":false,\"Emsg\":\"\",\"AddedRows\":[],\"ReturnValues\":{\"ID\":31}", await task.Content.ReadAsStringAsync());
        Assert.Equal("1;1", fixture.Rows("SELECT deleted + 0 FROM htblschedule WHERE scheduleid IN (30, 31)"));
    }

    [Fact]
    public async Task An_agent_picks_up_closes_and_hides_tickets_from_the_ticket_page_and_list()
    {
        _site.Sql("INSERT INTO htblusers (userid, username, userdomain, name) VALUES (62, 'cgray', 'CORP', 'Cy Gray'); INSERT INTO htblagents (userid, active) VALUES (62, 1)");
        _site.Sql("INSERT INTO htblticket (ticketid, subject, fromuserid, tickettypeid, ticketstateid, agentid) VALUES (40, 'Scanner', 50, 1, 2, 62), (41, 'Toner', 50, 1, 2, NULL)");
        using var browser = await SignedIn();
        async Task<string> Post(string path, params (string, string)[] form) =>
            await (await browser.PostAsync(_site.Url(path), new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))))).Content.ReadAsStringAsync();
        Assert.Contains("\"AddedRows\":[[\"Cy Gray\"]]", await Post("helpdesk/HelpdeskActions.aspx", ("action", "checkticketagent"), ("id", "40")));
        await Post("helpdesk/HelpdeskActions.aspx", ("action", "assignself"), ("id", "40"));
        Assert.Equal("", await Post("helpdesk/HelpdeskActions.aspx?action=assignone", ("id", "41"))); // the ticket page alerts any text
        Assert.Contains("\"AddedRows\":[[\"Closed\",", await Post("helpdesk/HelpdeskActions2.aspx?action=closeticket&id=40"));
        await Post("helpdesk/HelpdeskActions2.aspx?action=declarespam&tid=41");
        Assert.Equal("40,1,1,0;41,1,2,1", fixture.Rows("SELECT ticketid, agentid, ticketstateid, spam + 0 FROM htblticket WHERE ticketid IN (40, 41) ORDER BY ticketid"));
        Assert.Contains("You do not have access to this ticket #404", await Post("helpdesk/HelpdeskActions2.aspx?action=closeticket&id=404"));
    }

    [Fact]
    public async Task A_notes_attachment_link_downloads_its_file()
    {
        _site.Sql("INSERT INTO htblnotes (noteid, ticketid, userid, note, notetype) VALUES (150, 1, 50, 'log attached', 1)");
        _site.Sql("INSERT INTO htblfiles (fileid, uid, bithash, data) VALUES (950, 'u950', 'h950', 'line one'); INSERT INTO htblattachements (noteid, fileid, filename) VALUES (150, 950, 'printer.log')");
        using var browser = await SignedIn();
        var file = await browser.GetAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=getattachement&fileuid=u950&nid=150"));
        Assert.Equal("line one", await file.Content.ReadAsStringAsync());
        Assert.Equal("printer.log", file.Content.Headers.ContentDisposition!.FileName!.Trim('"'));
        Assert.Equal(HttpStatusCode.NotFound, (await browser.GetAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=getattachement&fileuid=u950&nid=1"))).StatusCode);
    }

    [Fact]
    public async Task The_lists_hover_shows_a_tickets_description_and_changed_rows_get_the_time()
    {
        _site.Sql("INSERT INTO htblnotes (noteid, ticketid, userid, note, notetype) VALUES (160, 1, 50, '<p>tray <b>2</b></p>', 3)");
        using var browser = await SignedIn();
        Assert.Contains("data-descr=\"\"", await browser.GetStringAsync(_site.Url("helpdesk/Tickets.aspx"))); // the script fetches for an empty one
        Assert.Contains("\"Emsg\":\"3\",\"AddedRows\":[[\"<p>tray <b>2</b></p>\"]]", await browser.GetStringAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=getdescription&tid=1")));
        Assert.Contains("\"Error\":true,\"Emsg\":\"You do not have access to this ticket\"", await browser.GetStringAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=getdescription&tid=404")));
        Assert.Matches("\"AddedRows\":\\[\\[\"\\d{4}-\\d\\d-\\d\\d \\d\\d:\\d\\d:\\d\\d\",\"\\d{4}-\\d\\d-\\d\\d\",\"\\d\\d:\\d\\d\"\\]\\]",
            await browser.GetStringAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=getdateinfo")));
        _site.Sql("DELETE FROM htblnotes WHERE noteid = 160");
    }

    [Fact]
    public async Task Closing_from_the_list_is_held_back_while_a_ticket_lacks_a_field_required_for_closing()
    {
        _site.Sql("REPLACE INTO htbltickettypes (tickettypeid, typename) VALUES (2, 'Change'); REPLACE INTO htblcustomfields (fieldid, name) VALUES (1, 'Cost centre')");
        _site.Sql("INSERT INTO htbltickettypecustomfield (tickettypeid, fieldid, requiredOnClosing) VALUES (2, 1, 1)");
        using var browser = await SignedIn();
        async Task<string> New(string subject, string type) => Regex.Match(await Answer(browser, "action=savenewticket", ("tsubject", subject), ("tdescription", "x"), ("ttype", type)), "\"Emsg\":\"(\\d+)\"").Groups[1].Value;
        var (incident, change) = (await New("Mouse dead", "1"), await New("New laptop", "2"));
        Task<string> Open(params string[] ids) => Answer(browser, "action=OpenRequiredFields", ("ticketids", "{" + string.Join(",", ids.Select(i => $"\"{i}\":{i}")) + "}"));
        Assert.Equal("False", await Open(incident));
        Assert.Equal("True", await Open(incident, change));
        _site.Sql($"INSERT INTO htblticketcustomfield (ticketid, fieldid, data) VALUES ({change}, 1, 'CC-7')");
        Assert.Equal("False", await Open(incident, change));
        _site.Sql($"DELETE FROM htblticket WHERE ticketid IN ({incident}, {change}); DELETE FROM htbltickettypecustomfield");
    }

    [Fact]
    public async Task An_attached_calendar_file_is_read_out_and_the_signatures_picture_sent_to_its_owner_only()
    {
        _site.Sql("INSERT INTO htblnotes (noteid, ticketid, userid, note, notetype) VALUES (161, 1, 50, 'invite', 1), (162, 404, 50, 'elsewhere', 1)");
        _site.Sql("INSERT INTO htblfiles (fileid, uid, data) VALUES (961, 'u961', 'BEGIN:VEVENT\r\nSUMMARY:Fix <printer>\r\nDTSTART;TZID=Europe/Brussels:20261221T100000\r\nDESCRIPTION:toner\\\\, and a long\r\n  cable\r\nEND:VEVENT\r\n'), " +
                  "(962, 'u962', 'x'), (963, 'u963', 'GIF89a')");
        _site.Sql("INSERT INTO htblattachements (noteid, fileid, filename) VALUES (161, 961, 'visit.ics'), (162, 962, 'other.ics')");
        _site.Sql("INSERT INTO htblfooterattachements (userid, fileid, contentid) SELECT userid, 963, 'logo.gif' FROM htblusers WHERE username = 'Unauthenticated'");
        using var browser = await SignedIn();
        Assert.Contains("\"AddedRows\":[[\"BEGIN\",\"\",\"VEVENT\"],[\"SUMMARY\",\"\",\"Fix &lt;printer&gt;\"],[\"DTSTART\",\"TZID=Europe/Brussels\",\"20261221T100000\"]," +
                        "[\"DESCRIPTION\",\"\",\"toner, and a long cable\"],[\"END\",\"\",\"VEVENT\"]]", await Answer(browser, "action=geticalendar&fid=961"));
        Assert.Contains("\"Error\":true,\"Emsg\":\"File not found\"", await Answer(browser, "action=geticalendar&fid=962")); // a ticket the agent can't see
        var picture = await browser.GetAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=getfooterattachement&fileuid=u963"));
        Assert.Equal(("GIF89a", "image/gif"), (await picture.Content.ReadAsStringAsync(), picture.Content.Headers.ContentType!.MediaType));
        Assert.Equal(HttpStatusCode.NotFound, (await browser.GetAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=getfooterattachement&fileuid=u961"))).StatusCode);
    }

    private async Task<string> Answer(HttpClient browser, string query, params (string, string)[] form) =>
        await (await browser.PostAsync(_site.Url("helpdesk/HelpdeskActions.aspx?" + query),
            new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))))).Content.ReadAsStringAsync();

    [Fact]
    public async Task The_lists_filter_boxes_suggest_users_and_agents_by_name()
    {
        using var browser = await SignedIn();
        Assert.Contains("\"AddedRows\":[[\"John Doe\"]]", await Answer(browser, "action=clientslist", ("srch", "doe")));
        Assert.Contains("\"AddedRows\":[]", await Answer(browser, "action=clientslist", ("srch", "doe"), ("agent", "1"))); // John is no agent
    }

    [Fact]
    public async Task The_merge_dialog_lists_the_tickets_matching_its_filter_and_refuses_an_unknown_ticket()
    {
        using var browser = await SignedIn();
        Assert.Contains("\"Emsg\":\"1\",\"AddedRows\":[[1,\"Printer jams\"]]", await Answer(browser, "action=selectmergeable&page=1", ("filter", "jams"), ("tid", "2")));
        Assert.Contains("\"Error\":true,\"Emsg\":\"You do not have access to this ticket\"", await Answer(browser, "action=selectmergeable&page=1", ("filter", ""), ("tid", "404")));
    }

    [Fact]
    public async Task The_asset_picker_pages_the_assets_matching_its_search()
    {
        _site.Sql("REPLACE INTO tblAssets (AssetID, AssetName, Domain, Assettype) VALUES (801, 'PICK-A', 'CORP', -1), (802, 'PICK-B', 'LAB', 0)");
        using var browser = await SignedIn();
        Assert.Contains("\"Emsg\":\"2\",\"AddedRows\":[[802,\"LAB\",0,\"PICK-B\",\"unknown10.png\"]]", await Answer(browser, "action=getassets&tid=1&length=1&page=2&s=pick"));
        Assert.Contains("\"Error\":true", await Answer(browser, "action=getassets&tid=404&length=100&page=1&s="));
    }

    [Fact]
    public async Task The_user_picker_pages_the_users_matching_its_search_leaving_out_the_excluded_and_the_ccd()
    {
        _site.Sql("REPLACE INTO htblusers (userid, username, userdomain, name, email) VALUES (160, 'pick1', 'PICK', 'Pick One', 'one@pick.example'), (161, 'pick2', 'PICK', '', NULL), (162, 'pick3', 'PICK', 'Pick Three', NULL)");
        _site.Sql("REPLACE INTO htblticketuserrelation (ticketid, userid) VALUES (1, 162)");
        using var browser = await SignedIn();
        Assert.Contains("\"Emsg\":\"3\",\"AddedRows\":[[162,\"\",\"Pick Three\",\"PICK\",\"pick3\",\"\"]]", await Answer(browser, "action=getclients", ("length", "1"), ("page", "2"), ("s", "pick")));
        Assert.Contains("\"Emsg\":\"1\",\"AddedRows\":[[160,\"\",\"Pick One\",\"PICK\",\"pick1\",\"one@pick.example\"]]", await Answer(browser, "action=getclients", ("length", "100"), ("page", "1"), ("s", "pick"), ("ccuserstid", "1"), ("excluded", "161")));
    }

    [Fact]
    public async Task The_lists_later_loads_page_search_and_filter_the_tab()
    {
        _site.Sql("INSERT INTO htblticket (ticketid, subject, fromuserid, tickettypeid, ticketstateid) VALUES (70, 'Laptop fan', 50, 1, 2), (71, 'Laptop hinge', 50, 1, 2)");
        using var browser = await SignedIn();
        await browser.GetStringAsync(_site.Url("helpdesk/Tickets.aspx")); // the first tab, 0
        async Task<string> List(string action, params (string, string)[] form) // Emsg and the subjects listed
        {
            using var json = System.Text.Json.JsonDocument.Parse(await Answer(browser, "action=" + action + "&order=desc&fid=0&isnew=1", form));
            return json.RootElement.GetProperty("Emsg").GetString() + string.Join("|", Subjects(string.Concat(json.RootElement.GetProperty("AddedRows").EnumerateArray().Select(r => r[0].GetString()))));
        }
        Assert.Equal("2,Laptop fan", await List("fullsearch&page=2&top=1", ("search", "laptop")));
        Assert.Equal("0,", await List("fullsearch&page=1&top=100", ("search", "keyboard")));
        Assert.Equal("1,Old closed one", await List("fullsearch&page=1&top=100", ("search", "o"), ("statusfilters", "{\"1\":0}"), ("clientfilters", "{\"John Doe\":0}")));
        Assert.Contains("data-amount=\"1\"", await browser.GetStringAsync(_site.Url("helpdesk/Tickets.aspx"))); // the tab keeps them
        Assert.Contains("\"Error\":true,\"Emsg\":\"Unknown filter tab\",\"AddedRows\":[],\"ErrorType\":\"known\"", await Answer(browser, "action=alltickets&page=1&fid=29"));
        _site.Sql("DELETE FROM htblticket WHERE ticketid IN (70, 71)");
    }

    [Fact]
    public async Task The_list_is_refreshed_when_its_window_gets_the_focus_again()
    {
        using var browser = await SignedIn();
        var page = await browser.GetStringAsync(_site.Url("helpdesk/Tickets.aspx"));
        Assert.Contains("js/eventHandlers.js", page); // main master, under the helpdesk master
        var script = WebUtility.HtmlDecode(Regex.Match(page, "src=\"/(js/Tickets\\.js\\.aspx[^\"]*)\"").Groups[1].Value);
        Assert.Contains("$(window).TabWindowVisibilityManager({", await browser.GetStringAsync(_site.Url(script)));
        Assert.Contains("$.fn.TabWindowVisibilityManager = function (options)", await browser.GetStringAsync(_site.Url("js/eventHandlers.js")));
    }
}
