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
}
