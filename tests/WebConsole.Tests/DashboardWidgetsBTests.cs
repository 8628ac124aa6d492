using System.Net;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace WebConsole.Tests;

public class DashboardWidgetsBFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr5", true);

    public DashboardWidgetsBFixture()
    {
        // the built-in admin (htblusers 1) is a helpdesk agent in the service desk team with agent 2; tickets of both teams
        Site.Sql("INSERT INTO htblagents (userid, active) VALUES (1, 1);" +
                 "INSERT INTO htblusers (userid, username, userdomain, name) VALUES (2, 'bert', 'LAB', 'Bert Agent'), (3, 'carla', 'LAB', 'Carla Client'); INSERT INTO htblagents (userid, active) VALUES (2, 1);" +
                 "INSERT INTO htblteams (teamid, teamname) VALUES (1, 'Service desk'), (2, 'Network'); INSERT INTO htblagentteam (agentid, teamid) VALUES (1, 1), (2, 1), (2, 2);" +
                 "INSERT INTO htblticketstates (ticketstateid, statename, color, resolved, closed) VALUES (1, 'Open', '', 0, 0), (2, 'In progress', '', 0, 0), (3, 'Resolved', '', 1, 0), (4, 'Closed', '', 1, 1);" +
                 "INSERT INTO htblpriorities (priorityid, priorityname) VALUES (1, 'Low'), (2, 'High');" +
                 "INSERT INTO htblticket (ticketid, subject, fromuserid, agentid, ticketstateid, priorityid, slainitial, slaresolved) VALUES " +
                 "(1, 'Printer jams', 3, 1, 1, 2, DATE_SUB(NOW(), INTERVAL 130 MINUTE), DATE_ADD(NOW(), INTERVAL 2 DAY)), (2, 'VPN drops', 3, 2, 2, 1, NULL, DATE_ADD(NOW(), INTERVAL 5 HOUR))," +
                 "(3, 'New laptop', 3, 1, 2, 1, NULL, NULL), (4, 'Old request', 3, 1, 4, 1, NULL, NULL), (5, 'Switch port', 3, 2, 1, 2, NULL, NULL);" +
                 "INSERT INTO htblticketteam (ticketid, teamid) VALUES (1, 1), (2, 1), (3, 1), (4, 1), (5, 2);" +
                 "INSERT INTO htblfollowup (ticketid, agentid, followupdate) VALUES (1, 1, NULL), (2, 2, DATE_SUB(CURDATE(), INTERVAL 2 DAY)), (3, 1, DATE_ADD(CURDATE(), INTERVAL 3 DAY)), (5, 2, CURDATE());" +
                 "INSERT INTO htblnews (newsid, title, enabled, type, text) VALUES (1, 'Outage', 1, 1, '<b>Mail</b> is down<script>alert(1)</script>'), (2, 'Tip', 1, 4, 'Use the portal'), (3, 'Old', 0, 2, 'Hidden item');" +
                 "INSERT INTO tblAssets (AssetID, AssetName, Domain) VALUES (101, 'EXCH01', 'corp'), (102, 'EXCH02', 'lab');" +
                 "INSERT INTO tblExchangeServer (AssetID, Edition) VALUES (101, 'Standard'), (102, 'Enterprise');" +
                 "INSERT INTO tblExchangeMailbox (AssetID, DisplayName, TotalItemSize) VALUES (101, 'Anna Berg', 5242880), (102, 'Lab Admin', 2097152);" +
                 "INSERT INTO tblO365Organization (TenantId, DisplayName) VALUES ('11111111-1111-1111-1111-111111111111', 'Contoso Lab');" +
                 "INSERT INTO tblAzureAdUser (Id, DisplayName, TenantId, AccountEnabled, CompanyName, Department) VALUES " +
                 "('a1', 'Anna', '11111111-1111-1111-1111-111111111111', 1, 'Contoso', 'Sales'), ('a2', 'Bert', '11111111-1111-1111-1111-111111111111', 0, 'Contoso', 'IT')," +
                 "('a3', 'Carl', '11111111-1111-1111-1111-111111111111', 1, NULL, NULL);" +
                 "INSERT INTO tblAzureAdGroup (Id, DisplayName) VALUES ('g1', 'Cloud admins'); INSERT INTO tblAzureAdGroupMember (GroupId, UserId) VALUES ('g1', 'a1'), ('g1', 'a2')");
    }

    public void Dispose() => Site.Dispose();
}

/// <summary>WR-5 (batch W6): the helpdesk, Exchange, Entra ID, RSS and news widgets the start page loads into its boxes
/// (Widgets/*.aspx?id=placement); each keeps its settings as the widget's state.</summary>
public class DashboardWidgetsBTests(DashboardWidgetsBFixture fixture) : IClassFixture<DashboardWidgetsBFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    private async Task<HttpClient> Admin()
    {
        var browser = _site.Browser();
        var answer = await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser");
        Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
        return browser;
    }

    // posts the widget's settings form back to the widget, as its save button does
    private static async Task<string> Save(HttpClient browser, string url, params (string, string)[] fields)
    {
        var viewState = Regex.Match(await browser.GetStringAsync(url), "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
        var answer = await browser.PostAsync(url, new FormUrlEncodedContent(fields.Prepend(("__VIEWSTATE", viewState)).Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))));
        return await answer.Content.ReadAsStringAsync();
    }

    private object? Scalar(string sql)
    {
        using var conn = new MySqlConnection($"Server=127.0.0.1;Port=3306;Database={_site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        using var cmd = new MySqlCommand(sql, conn);
        return cmd.ExecuteScalar();
    }

    // the widget's visible text, tags and scripts left out
    private static string Text(string page)
    {
        page = Regex.Replace(page, "<(script|style).*?</(script|style)>", "", RegexOptions.Singleline);
        return Regex.Replace(Regex.Replace(page, "<[^>]+>", " "), @"\s+", " ").Trim();
    }

    [Fact]
    public async Task Ticket_widgets_count_the_agents_open_tickets_per_state_and_list_its_follow_ups()
    {
        using var browser = await Admin();
        var tickets = _site.Url("Widgets/Tickets.aspx?id=1");
        // by default the tickets of the agent's teams (closed ones left out), else those assigned to the agent
        Assert.EndsWith("Open 1 In progress 2", Text(await browser.GetStringAsync(tickets)));
        Assert.EndsWith("Open 1 In progress 1", Text(await Save(browser, tickets, ("type", "1"))));
        Assert.Equal("<state><type>1</type></state>", Scalar("SELECT statedata FROM widgetstate WHERE widgetid = 1"));

        var followUps = _site.Url("Widgets/FollowUp.aspx?id=2");
        Assert.EndsWith("#2: VPN drops -2 days #5: Switch port today #3: New laptop 3 days #1: Printer jams", Text(await browser.GetStringAsync(followUps)));
        // the agent's own follow-ups, dateless and future ones only
        var mine = await Save(browser, followUps, ("whichfollowups", "2"), ("show1", "on"), ("show3", "on"), ("followupheight", "250"));
        Assert.EndsWith("#3: New laptop 3 days #1: Printer jams", Text(mine));
        Assert.Contains(".text(\"My follow ups (2)\")", mine);
        Assert.Equal("<state><report>2</report><options>101</options><height>250</height></state>", Scalar("SELECT statedata FROM widgetstate WHERE widgetid = 2"));
    }

    [Fact]
    public async Task Sla_and_state_summary_widgets_show_deadlines_and_counts_as_their_settings_choose()
    {
        using var browser = await Admin();
        var sla = _site.Url("Widgets/Unresolved.aspx?id=3");
        Assert.Matches(@"#1: Printer jams \(Initial response\) -0d 2h 1\dm #2: VPN drops \(Resolution\) 0d 4h 5\dm #1: Printer jams \(Resolution\) 1d 23h 5\dm$",
            Text(await browser.GetStringAsync(sla)));
        Assert.Matches(@"#1: Printer jams \(Initial response\) -0d 2h 1\dm$", Text(await Save(browser, sla, ("initial", "on"), ("slawidgetheight", "high"))));
        Assert.Equal("<state><initial>true</initial><resolved>false</resolved><height>300</height></state>", Scalar("SELECT statedata FROM widgetstate WHERE widgetid = 3"));

        var summary = _site.Url("Widgets/StateSummary.aspx?id=4");
        Assert.EndsWith("Open In progress Resolved Closed Total Bert Agent 1 1 0 0 2 Unauthenticated 1 1 0 1 3 Total 2 2 0 1 5", Text(await browser.GetStringAsync(summary)).Replace("&nbsp;", ""));
        // per priority, "In progress" excluded; an excluded id that is no number is dropped
        var page = await Save(browser, summary, ("report", "2"), ("excludestates", "2,x"));
        Assert.EndsWith("Open Resolved Closed Total High 2 0 0 2 Low 0 0 1 1 Total 2 0 1 3", Text(page).Replace("&nbsp;", ""));
        Assert.Equal("<state><report>2</report><exclude>2</exclude></state>", Scalar("SELECT statedata FROM widgetstate WHERE widgetid = 4"));
    }

    [Fact]
    public async Task Helpdesk_widgets_send_a_user_who_is_no_agent_away_and_news_shows_the_enabled_items()
    {
        _site.Sql("DELETE FROM htblagents WHERE userid = 1");
        try
        {
            using var stranger = await Admin();
            foreach (var widget in new[] { "FollowUp", "Unresolved", "StateSummary", "ActiveAgents", "Tasks" })
            {
                var answer = await stranger.GetAsync(_site.Url($"Widgets/{widget}.aspx?id=5"));
                Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
                Assert.Contains("noaccess.aspx", answer.Headers.Location!.ToString());
            }
        }
        finally { _site.Sql("INSERT INTO htblagents (userid, active) VALUES (1, 1)"); }

        using var browser = await Admin();
        var news = await browser.GetStringAsync(_site.Url("Widgets/HelpdeskNews.aspx?id=6"));
        Assert.StartsWith("Mail is down Use the portal", Text(news));
        Assert.DoesNotContain("alert(1)", news);
        Assert.Contains("images/Error32.png", news);
        // the agents of the viewer's teams who have a session: the admin only (Bert never signed in)
        var agents = await browser.GetStringAsync(_site.Url("Widgets/ActiveAgents.aspx?id=15"));
        Assert.Contains("rel=\"hdu||1\"", agents);
        Assert.DoesNotContain("hdu||2", agents);
    }

    [Fact]
    public async Task News_widget_reads_the_feed_its_setting_names_and_the_rss_widget_keeps_its_feed()
    {
        var feed = Path.Combine(_site.Root, "Website", "App_Data", "news.rss");
        Directory.CreateDirectory(Path.GetDirectoryName(feed)!);
        File.WriteAllText(feed, "<?xml version=\"1.0\"?><rss version=\"2.0\"><channel><title>Lab news</title>" +
                                "<item><title>Scanner released</title><link>http://127.0.0.1/n/1</link><description>Faster scans</description><pubDate>Tue, 15 Dec 2026 09:00:00 GMT</pubDate></item>" +
                                "<item><title>Maintenance</title><link>http://127.0.0.1/n/2</link><description>Saturday</description></item></channel></rss>");
        using var browser = await Admin();
        var news = _site.Url("Widgets/Miletranews.aspx?id=7");
        var page = await browser.GetStringAsync(news);
        Assert.Contains("\\\"Title\\\":\\\"Lab news\\\",\\\"Items\\\":[{\\\"Title\\\":\\\"Scanner released\\\",\\\"Url\\\":\\\"http://127.0.0.1/n/1\\\"", page);
        File.Delete(feed);
        Assert.Matches("class=\"rred\">Could not find (a part of the path|file)", await browser.GetStringAsync(news));

        var rss = _site.Url("Widgets/RSS.aspx?id=8");
        page = await Save(browser, rss, ("FeedUrl", " http://127.0.0.1:9/feed.xml "), ("FeedCount", "3"), ("refresh", "120"), ("layout", "2"));
        Assert.Contains("widgetactions.aspx?action=readRSSFeed&url=http://127.0.0.1:9/feed.xml", page);
        Assert.Contains("feedLength > 3", page);
        Assert.Equal("<state><feedurl>http://127.0.0.1:9/feed.xml</feedurl><feedcount>3</feedcount><layout>2</layout><refresh>120</refresh></state>",
            Scalar("SELECT statedata FROM widgetstate WHERE widgetid = 8"));
    }

    [Fact]
    public async Task Exchange_widgets_keep_their_domain_and_row_count_and_stay_behind_the_licence_check()
    {
        using var browser = await Admin();
        var mailboxes = _site.Url("Widgets/ExchangeFullestMailboxes.aspx?id=9");
        var page = await Save(browser, mailboxes, ("domainfilter", " corp "), ("topmailboxes", "500"));
        Assert.Contains("html('Exchange: Top 50 Fullest Mailboxes (corp)')", page);
        Assert.Equal("<state><domainfilter>corp</domainfilter><top>50</top></state>", Scalar("SELECT statedata FROM widgetstate WHERE widgetid = 9"));
        // no key can be validated here: the list stays behind the licence check
        Assert.DoesNotContain("Anna Berg", page);

        var sync = _site.Url("Widgets/ExchangeRecentActiveSync.aspx?id=10");
        Assert.Contains("Top 10 Most Recently Synced Devices", await Save(browser, sync, ("domainfilter", ""), ("topdevices", "many")));
        var overview = await browser.GetStringAsync(_site.Url("Widgets/ExchangeOverview.aspx?id=11"));
        Assert.Contains("is disabled", Text(overview));
        Assert.DoesNotContain("EXCH01", overview);
    }

    [Fact]
    public async Task Entra_id_widgets_count_users_per_tenant_group_and_per_company_department()
    {
        using var browser = await Admin();
        Assert.Equal("Show all Contoso Lab - 11111111-1111-1111-1111-111111111111 (No group) (1/1 enabled) Cloud admins (1/2 enabled)",
            Text(await browser.GetStringAsync(_site.Url("Widgets/AzureAdUsers.aspx?id=12"))));
        Assert.Equal("Show all Blank company (1/1 Enabled) Blank department (1/1) Contoso (1/2 Enabled) IT (0/1) Sales (1/1)",
            Text(await browser.GetStringAsync(_site.Url("Widgets/azureaduserdepartments.aspx?id=13"))));

        _site.Sql("INSERT INTO tblAssets (AssetID, AssetName, Assettype) VALUES (201, 'LAPTOP-1', -1), (202, 'PRN-1', 16);" +
                  "INSERT INTO tblAzureAdDevice (AssetId, AccountEnabled) VALUES (201, 1), (202, 0), (NULL, 1)");
        Assert.Equal("2/3 enabled No asset (1/1 enabled) Printer (0/1 enabled) Windows (1/1 enabled)",
            Text(await browser.GetStringAsync(_site.Url("Widgets/AzureAdDevices.aspx?id=14"))));
    }
}
