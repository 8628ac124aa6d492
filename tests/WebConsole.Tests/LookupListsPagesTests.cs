using System.Net;

namespace WebConsole.Tests;

public class LookupListsPagesFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr10", true);
    public void Dispose() => Site.Dispose();
}

/// <summary>The website cache pages (configuration/Cache: Default.aspx with its tabs, the list pages, CacheActions.aspx) and the
/// e-mail alert pages (configuration/Emailalerts: Default.aspx, ServerMailOptions.aspx, Mailreports.aspx), as the built-in admin
/// and a visitor without rights use them.</summary>
public class LookupListsPagesTests(LookupListsPagesFixture fixture) : IClassFixture<LookupListsPagesFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    private async Task<HttpClient> Admin()
    {
        var browser = _site.Browser();
        Assert.Equal(HttpStatusCode.Found, (await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);
        return browser;
    }

    private async Task<string> Post(HttpClient browser, string url, params (string, string)[] fields) =>
        await Ok(await browser.PostAsync(_site.Url("configuration/Emailalerts/" + url), new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)))));

    private static async Task<string> Ok(HttpResponseMessage answer)
    {
        var page = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, page);
        return page;
    }

    [Fact]
    public async Task Cache_page_shows_its_tabs_and_runs_the_credential_mappings_list_into_itself()
    {
        _site.Sql("DELETE FROM tsysDomainCredentials; INSERT INTO tsysCredentials (CredID, Credname, Credtype) VALUES (71, 'Domain admin', 1), (72, 'Backup admin', 1);" +
                  "INSERT INTO tsysDomainCredentials VALUES ('CORP', 71, 1), ('CORP', 72, 2)");
        using var browser = await Admin();
        var page = await Ok(await browser.GetAsync(_site.Url("configuration/Cache/Default.aspx")));
        Assert.Contains("<div class=\"selectedtab\" id=\"CredentialMappings\" style=\"float: left;\">", page);
        Assert.Contains("<div class=\"unselectedtab\" id=\"AutoClosingRules\" style=\"float: left;\">", page);
        Assert.Contains("href=\"TicketType.aspx\"", page);
        Assert.Contains("id=\"refreshCache\"", page);
        Assert.Contains("<td>CORP</td>", page);                      // Configuration/Cache/CredentialMapping.aspx, run by the page
        Assert.Contains("<td>Domain admin</td>", page);
        Assert.Contains("<td>Backup admin</td>", page);

        var one = await Ok(await browser.GetAsync(_site.Url("Configuration/Cache/CredentialMapping.aspx?id=Domain:%20CORP")));
        Assert.Equal("Kind: Domain</br>Target: CORP</br>Credential: Domain admin (Windows)</br>Credential: Backup admin (Windows)", one.Trim());
    }

    [Fact]
    public async Task A_list_page_shows_all_items_one_by_id_and_says_when_an_id_is_unknown()
    {
        _site.Sql("DELETE FROM htblpriorities; INSERT INTO htblpriorities (priorityid, priorityname, color) VALUES (61, 'Low', '#00ff00'), (62, 'High <urgent>', '#ff0000')");
        using var browser = await Admin();
        var list = await Ok(await browser.GetAsync(_site.Url("configuration/Cache/Priority.aspx")));
        Assert.Contains("<th>Name</th>", list);
        Assert.Contains("<td>Low</td>", list);
        Assert.Contains("<td>High &lt;urgent&gt;</td>", list);

        Assert.Equal("ID: 62</br>Name: High &lt;urgent&gt;</br>Color: #ff0000", (await Ok(await browser.GetAsync(_site.Url("configuration/Cache/Priority.aspx?id=62")))).Trim());
        Assert.Equal("Item not found", (await Ok(await browser.GetAsync(_site.Url("configuration/Cache/Priority.aspx?id=9")))).Trim());
    }

    [Fact]
    public async Task Refreshing_a_cache_reads_its_list_again_an_unknown_cache_is_refused()
    {
        _site.Sql("DELETE FROM htblknowledgebasecategories");
        using var browser = await Admin();
        var url = _site.Url("configuration/Cache/KBCategory.aspx");
        Assert.DoesNotContain("Printers", await Ok(await browser.GetAsync(url)));          // the empty list is now cached
        _site.Sql("INSERT INTO htblknowledgebasecategories (kbcatid, name, color, useraccess) VALUES (81, 'Printers', '#111111', 1), (82, 'Network', '#222222', 1)");
        Assert.DoesNotContain("Printers", await Ok(await browser.GetAsync(url)));

        HttpContent Type(string type) => new FormUrlEncodedContent(new Dictionary<string, string> { ["type"] = type });
        var refresh = _site.Url("configuration/Cache/CacheActions.aspx?action=refreshcache");
        await Ok(await browser.PostAsync(refresh, Type("KBCategories")));
        var page = await Ok(await browser.GetAsync(url));
        Assert.Contains("Name: Printers", page);
        Assert.Contains("Name: Network", page);

        var refused = await browser.PostAsync(refresh, Type("Nothing"));
        Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
    }

    [Fact]
    public async Task Visitor_without_rights_is_sent_away_from_the_lists_and_alert_pages()
    {
        using var anonymous = _site.Browser();
        foreach (var page in new[] { "Cache/Default", "Cache/Agent", "Cache/Event", "Cache/AutoClosingRule", "Emailalerts/Default", "Emailalerts/Mailreports", "Emailalerts/Emailactions" })
        {
            var answer = await anonymous.GetAsync(_site.Url($"configuration/{page}.aspx"));
            Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
            Assert.Matches("noaccess.aspx|login.aspx", answer.Headers.Location!.ToString());   // the page's role check, or the master's sign-in check before it
        }
    }

    [Fact]
    public async Task Email_alerts_page_shows_groups_mailed_reports_event_alerts_and_mail_state_export_stays_refused_without_a_licence()
    {
        _site.Sql("DELETE FROM tsysmailgroups; DELETE FROM tsysEventAlerts; DELETE FROM tsysreports;" +
                  "INSERT INTO tsysmailgroups (Mailgroup, Members) VALUES ('Admins', 'a@corp.test;b@corp.test'), ('Ops', 'ops@corp.test');" +
                  "INSERT INTO tsysreports (Reportquery, Reporttitle, Sendmail) VALUES ('web50rep_a', 'Assets without antivirus', 1), ('web50rep_b', 'Disk space low', 1), ('web50rep_c', 'Not mailed', 0);" +
                  "INSERT INTO tsysEventAlerts (Alertname, Recipients) VALUES ('Disk errors', 'Ops')");
        using var browser = await Admin();
        var page = await Ok(await browser.GetAsync(_site.Url("configuration/Emailalerts/Default.aspx")));
        Assert.Contains("a@corp.test;b@corp.test", page);
        Assert.Contains("ops@corp.test", page);
        Assert.Contains("Assets without antivirus", page);
        Assert.Contains("Disk space low", page);
        Assert.Contains("axis=\"Alertname\">Disk errors", page);
        Assert.Contains("<option value=\"Ops\" selected", page);                          // the alert's mail group chosen
        Assert.Contains("isExportAllowed = {\"IsAllowed\":false", page);                   // no licence here: export is refused
        Assert.Contains("window.mailConfigSuccess = 0", page);                             // mail settings never tested
        Assert.Contains("Not verified", page);                                             // ServerMailOptions.aspx, run into the page
    }

    [Fact]
    public async Task Mail_settings_notice_of_basic_authentication_answers_Emsg_1_while_smtp_sends_with_a_password()
    {
        _site.Sql("UPDATE tsysMailConfig SET Protocol = 1, SMTPPassword = 'secret'");
        using var browser = await Admin();
        var answer = await Ok(await browser.GetAsync(_site.Url("configuration/Emailalerts/ServerMailOptions.aspx?action=basicemailauthentication&servername=testserver")));
        Assert.Equal("{\"Error\":false,\"Emsg\":\"1\"}", answer);
        _site.Sql("UPDATE tsysMailConfig SET Protocol = 3");   // the form's 3: Microsoft Graph, no password sent
        Assert.Equal("{\"Error\":false,\"Emsg\":\"0\"}", await Ok(await browser.GetAsync(_site.Url("configuration/Emailalerts/ServerMailOptions.aspx?action=basicemailauthentication"))));
    }

    [Fact]
    public async Task Mail_reports_dialog_lists_reports_not_mailed_and_adds_the_chosen_ones_an_empty_choice_is_refused()
    {
        _site.Sql("DELETE FROM tsysreports; INSERT INTO tsysreports (Reportquery, Reporttitle, Sendmail) VALUES ('web50rep_x', 'Old <OS>', NULL), ('web50rep_y', 'No warranty', 0), ('web50rep_z', 'Already mailed', 1)");
        using var browser = await Admin();
        var url = _site.Url("configuration/Emailalerts/Mailreports.aspx");
        var dialog = await Ok(await browser.GetAsync(url));
        Assert.Contains("<li id=\"web50rep_x\">Old &lt;OS&gt;</li>", dialog);
        Assert.Contains("<li id=\"web50rep_y\">No warranty</li>", dialog);
        Assert.DoesNotContain("Already mailed", dialog);

        HttpContent Choice(string json) => new FormUrlEncodedContent(new Dictionary<string, string> { ["__VIEWSTATE"] = "", ["selected"] = json });
        await Ok(await browser.PostAsync(url, Choice("[\"web50rep_x\",\"web50rep_y\"]")));
        var page = await Ok(await browser.GetAsync(_site.Url("configuration/Emailalerts/Default.aspx")));
        Assert.Contains("No warranty", page);
        Assert.DoesNotContain("web50rep_", await Ok(await browser.GetAsync(url)));

        Assert.Equal(HttpStatusCode.BadRequest, (await browser.PostAsync(url, Choice("[]"))).StatusCode);
    }

    [Fact]
    public async Task Email_actions_dialogs_list_events_to_alert_on_with_their_latest_text_and_the_group_form()
    {
        _site.Sql("DELETE FROM tblNtlog; DELETE FROM tblNtlogSource; INSERT INTO tblNtlogSource (SourcenameID, Sourcename) VALUES (5, 'Disk'), (6, 'Service Control Manager');" +
                  "INSERT INTO tblNtlog (AssetID, Logfile, Eventtype, Eventcode, Sourcename, Message, TimeGenerated) VALUES" +
                  " (1, 'System', 1, 7, 'Disk', 'bad block on sda', '2026-01-01'), (2, 'System', 1, 7, 'Disk', 'bad block on sdb', '2026-02-01')," +
                  " (1, 'System', 2, 7036, 'Service Control Manager', 'The service stopped', '2026-01-05')");
        using var browser = await Admin();
        string Url(string query) => _site.Url("configuration/Emailalerts/Emailactions.aspx?action=" + query);
        var events = await Ok(await browser.GetAsync(Url("addeventalert")));
        Assert.Contains("<tr title=\"Disk\" id=\"7\">", events);                            // Disk 7 twice: listed first, total 2
        Assert.True(events.IndexOf("id=\"7\"") < events.IndexOf("id=\"7036\""), events);
        Assert.Contains("<td style=\"text-align:right\">2</td>", events);
        Assert.Contains("images/everror.png", events);
        Assert.Contains("images/evwarning.png", events);

        Assert.Equal("bad block on sdb", await Ok(await browser.GetAsync(Url("geteventdetails&EventID=7&SourcenameID=5"))));
        Assert.Equal("", await Ok(await browser.GetAsync(Url("geteventdetails&EventID=99&SourcenameID=5"))));
        Assert.Contains("id=\"Mailgroup\"", await Ok(await browser.GetAsync(Url("addmailgroup"))));
    }

    [Fact]
    public async Task Email_groups_are_added_edited_renamed_into_their_reports_and_alerts_and_deleted_an_empty_or_taken_name_is_refused()
    {
        _site.Sql("DELETE FROM tsysmailgroups; DELETE FROM tsysEventAlerts; DELETE FROM tsysreports; INSERT INTO tsysreports (Reportquery, Reporttitle, Sendmail, Mailgroup) VALUES ('web50rep_g', 'Low disk', 1, 'Ops');" +
                  "INSERT INTO tsysEventAlerts (Alertname, Recipients) VALUES ('Disk errors', 'Ops')");
        using var browser = await Admin();
        Assert.Contains("\"AddedRows\":[[", await Post(browser, "Emailactions.aspx?action=addmailgroup", ("Mailgroup", "Ops"), ("Members", "ops@corp.test")));
        await Post(browser, "Emailactions.aspx?action=addmailgroup", ("Mailgroup", "Admins"), ("Members", "a@corp.test"));
        Assert.Contains("\"Error\":true", await Post(browser, "Emailactions.aspx?action=addmailgroup", ("Mailgroup", " "), ("Members", "x@corp.test")));
        var ids = await Ok(await browser.GetAsync(_site.Url("configuration/Emailalerts/Default.aspx")));
        string Id(string group) => System.Text.RegularExpressions.Regex.Match(ids, "MailgroupID\">(\\d+)</td>\\s*<td class=\"required\" axis=\"Mailgroup\">" + group).Groups[1].Value;
        // the cell edited is the one the row's post leaves out
        Assert.Contains("[[\"Operations\"]]", await Post(browser, "Emailactions.aspx", ("action", "edittsysmailgroups"), ("MailgroupID", Id("Ops")), ("Members", "ops@corp.test"), ("value", "Operations")));
        await Post(browser, "Emailactions.aspx", ("action", "edittsysmailgroups"), ("MailgroupID", Id("Admins")), ("Mailgroup", "Admins"), ("value", "a@corp.test;b@corp.test"));
        Assert.Contains("already exists", await Post(browser, "Emailactions.aspx", ("action", "edittsysmailgroups"), ("MailgroupID", Id("Admins")), ("Members", "x"), ("value", "Operations")));
        Assert.Equal("{\"Admins\":\"Admins\",\"Operations\":\"Operations\"}", await Ok(await browser.GetAsync(_site.Url("configuration/Emailalerts/Emailactions.aspx?action=getemailgroups"))));

        var page = await Ok(await browser.GetAsync(_site.Url("configuration/Emailalerts/Default.aspx")));
        Assert.Contains("a@corp.test;b@corp.test", page);
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(page, "<option value=\"Operations\" selected").Count);   // the report's and the alert's
        await Post(browser, "Emailactions.aspx", ("action", "deltsysMailgroups"), ("MailgroupID", Id("Ops")), ("Mailgroup", "Operations"));
        page = await Ok(await browser.GetAsync(_site.Url("configuration/Emailalerts/Default.aspx")));
        Assert.DoesNotContain("Operations", page);
    }

    [Fact]
    public async Task Mailed_reports_settings_time_schedules_and_export_errors_are_stored_and_shown_a_removed_report_leaves_the_list()
    {
        _site.Sql("DELETE FROM tsysreports; DELETE FROM tsysAlertTimeSchedules; DELETE FROM tsysDeploymentSchedules; DELETE FROM tsysmailgroups; INSERT INTO tsysmailgroups (Mailgroup) VALUES ('Ops');" +
                  "INSERT INTO tsysreports (Reportquery, Reporttitle, Sendmail, ExportError, ErrorDate) VALUES ('web50rep_m', 'Mac software', 1, NULL, NULL), ('web50rep_n', 'ARP table', 1, 'disk full', '2026-03-01');" +
                  "INSERT INTO tsysDeploymentSchedules (ScheduleID, ScheduleName, StartTime, ExecutionMode) VALUES (1, 'Daily', NOW(), 'Once'), (2, 'Weekly', NOW(), 'Once'), (3, 'Monthly', NOW(), 'Once')");
        using var browser = await Admin();
        await Post(browser, "Emailactions.aspx", ("action", "SELECTedittsysreports"), ("Reportquery", "web50rep_m"), ("AlertType", "true"), ("ExportType", "3"), ("Mailgroup", "Ops"));
        await Post(browser, "Emailactions.aspx", ("action", "SELECTedittsysreports"), ("Reportquery", "web50rep_n"), ("AlertType", "false"), ("ExportType", "2"), ("DateFormat", "1"));
        await Post(browser, "Emailactions.aspx", ("action", "CHKedittsysreports"), ("Reportquery", "web50rep_n"), ("AlertType", "false"), ("ExportType", "2"), ("Overwrite", "1"));
        await Post(browser, "Emailactions.aspx?action=addalerttimeschedules&selectedtimeschedules=1,3&reportquery=web50rep_m");
        var schedules = await Ok(await browser.GetAsync(_site.Url("configuration/Emailalerts/Emailactions.aspx?action=gettimeschedules&reportquery=web50rep_m&sEcho=4&sSearch_1=mon")));
        Assert.Equal("{\"sEcho\":4,\"iTotalRecords\":3,\"iTotalDisplayRecords\":1,\"aaData\":[{\"0\":\"<input type=\\\"checkbox\\\" class=\\\"chksoft\\\" checked=\\\"checked\\\"/>\",\"1\":\"Monthly\",\"DT_RowId\":\"timeschedule_3\"}]}", schedules);
        Assert.Contains("[[\"web50rep_n\",\"disk full on ", await Ok(await browser.GetAsync(_site.Url("configuration/Emailalerts/Emailactions.aspx?action=getexportreporterrors"))));

        var page = await Ok(await browser.GetAsync(_site.Url("configuration/Emailalerts/Default.aspx")));
        Assert.Contains("rel=\"web50rep_m\"> Daily, Monthly </a>", page);
        Assert.Contains("<option value=\"3\" selected=&#39;selected&#39;>HTML</option>", page);
        Assert.Contains("<option value=\"Ops\" selected>", page);
        Assert.Contains("title=\"Overwrite\" checked", page);
        Assert.Contains("<option value=\"1\" selected=\"selected\">", page);                   // the date format key 1, stored as its text
        await Post(browser, "Emailactions.aspx?id=web50rep_m", ("action", "deledittsysreports"), ("Reportquery", "web50rep_m"));
        Assert.Equal("[\"web50rep_n\"]", await Ok(await browser.GetAsync(_site.Url("configuration/Emailalerts/Emailactions.aspx?action=getreportqueries"))));
    }

    [Fact]
    public async Task Event_alerts_are_added_from_a_picked_event_with_their_filters_which_are_edited_in_the_alerts_dialog_an_unknown_alert_gets_none()
    {
        _site.Sql("DELETE FROM tsysEventAlerts; DELETE FROM tsysEventfilter; DELETE FROM tsysmailgroups; INSERT INTO tsysmailgroups (Mailgroup) VALUES ('Ops')");
        using var browser = await Admin();
        var added = await Post(browser, "Emailactions.aspx?action=addeventalert", ("EventID", "7"), ("Sourcename", "Disk"), ("SourcenameID", "5"));
        var alert = System.Text.RegularExpressions.Regex.Match(added, "\\[\\[\"(\\d+)\",\"Disk 7\"").Groups[1].Value;
        Assert.Contains("\"Error\":true", await Post(browser, "Emailactions.aspx?action=addeventalert", ("EventID", "x"), ("Sourcename", ""), ("SourcenameID", "")));
        await Post(browser, "Emailactions.aspx", ("action", "edittsyseventalerts"), ("AlertID", alert), ("value", "Disk errors"));
        await Post(browser, "Emailactions.aspx", ("action", "SELECTedittsyseventalerts"), ("AlertID", alert), ("Mailgroup", "Ops"));
        var filter = System.Text.RegularExpressions.Regex.Match(await Post(browser, "Emailactions.aspx?action=addneweventfilter&alertid=" + alert), "\"(\\d+)\",\"\"\\]\\]").Groups[1].Value;
        await Post(browser, "Emailactions.aspx", ("action", "tblAlertDetails"), ("FilterID", filter), ("value", "SRV01"));
        await Post(browser, "Emailactions.aspx", ("action", "SELECTtblAlertDetails"), ("FilterID", filter), ("Operator", "3"));
        Assert.Contains("does not exist", await Post(browser, "Emailactions.aspx?action=addneweventfilter&alertid=0"));

        var page = await Ok(await browser.GetAsync(_site.Url("configuration/Emailalerts/Default.aspx")));
        Assert.Contains("axis=\"Alertname\">Disk errors", page);
        Assert.Contains("<option value=\"Ops\" selected>", page);
        var dialog = await Ok(await browser.GetAsync(_site.Url("configuration/Emailalerts/Emailactions.aspx?action=getalertdetails&AlertID=" + alert)));
        Assert.Contains("<option value=\"5\" selected=\"selected\">Source</option>", dialog);     // the picked event's source and id
        Assert.Contains("<td>Disk</td>", dialog);
        Assert.Contains("<option value=\"3\" selected=\"selected\">Like</option>", dialog);
        Assert.Contains("<td>SRV01</td>", dialog);
        await Post(browser, "Emailactions.aspx", ("action", "deltsyseventalerts"), ("AlertID", alert));
        Assert.DoesNotContain("Disk errors", await Ok(await browser.GetAsync(_site.Url("configuration/Emailalerts/Default.aspx"))));
    }

    [Fact]
    public async Task Mail_settings_are_saved_and_tested_by_a_mail_through_the_smtp_server_a_refused_connection_or_a_bad_port_is_shown()
    {
        using var browser = await Admin();
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Post(browser, "ServerMailOptions.aspx?action=savereportsetting&state=1", ("scanserver", "testserver")));
        await Post(browser, "ServerMailOptions.aspx?action=savealertsetting&state=1", ("scanserver", "testserver"));
        Assert.Contains("\"Error\":true", await Post(browser, "ServerMailOptions.aspx?action=savealertsetting&state=on"));
        (string, string)[] Form(string port) => new[] { ("servername", "testserver"), ("Protocol", "1"), ("SMTPserver", "127.0.0.1"), ("SMTPport", port),
            ("SMTPFROM", "alerts@corp.test"), ("SMTPFROMDISPLAY", "Alerts"), ("SMTPSSL", "0"), ("SMTPAuthenticate", "on"), ("SMTPUsername", "mailer"), ("SMTPPassword", "pw") };
        Assert.Contains("port", await Post(browser, "ServerMailOptions.aspx?action=savemailconfig", Form("none")));

        var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 47231);   // an SMTP server taking one mail
        listener.Start();
        var mail = Task.Run(async () =>
        {
            using var client = await listener.AcceptTcpClientAsync();
            using var stream = client.GetStream();
            var reader = new StreamReader(stream);
            var writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\r\n" };
            var text = new System.Text.StringBuilder();
            await writer.WriteLineAsync("220 test");
            for (string? line; (line = await reader.ReadLineAsync()) != null && !line.StartsWith("QUIT");)
            {
                text.AppendLine(line);
                if (line == "DATA") await writer.WriteLineAsync("354 go");
                else if (line == "." || !text.ToString().Contains("DATA")) await writer.WriteLineAsync("250 ok");
            }
            await writer.WriteLineAsync("221 bye");
            return text.ToString();
        });
        await Post(browser, "ServerMailOptions.aspx?action=savemailconfig", Form("47231"));
        Assert.Contains("[[\"0\",", await Post(browser, "Emailactions.aspx?action=testmailconfig&servername=testserver"));
        listener.Stop();
        Assert.Contains("RCPT TO:<alerts@corp.test>", await mail);
        Assert.Contains("From: \"Alerts\" <alerts@corp.test>", await mail);
        Assert.Contains("window.mailConfigSuccess = 1", await Ok(await browser.GetAsync(_site.Url("configuration/Emailalerts/Default.aspx"))));

        await Post(browser, "ServerMailOptions.aspx?action=savemailconfig", Form("47231"));   // nothing listens now
        Assert.Contains("[[\"1\",", await Post(browser, "Emailactions.aspx?action=testmailconfig"));
        _site.Sql("UPDATE tsysMailConfig SET Protocol = 0, SMTPPassword = NULL, Error = NULL, ErrorText = NULL, LastTried = NULL");   // as the other tests find it
    }
}
