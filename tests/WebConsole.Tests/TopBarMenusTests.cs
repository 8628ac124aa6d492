using System.Net;
using System.Text.RegularExpressions;

namespace WebConsole.Tests;

public class TopBarMenusFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_w7", true, appSettings: new Dictionary<string, string> { ["FeatureToggle.CloudAwareness"] = "1" });
    public void Dispose() => Site.Dispose();
}

/// <summary>The top bar's navigation bar (MainMaster/NavBar.aspx) and its notification and warnings menus
/// (MainMaster/MenuNotifications.aspx, MainMaster/WarningsFeaturesInfo.aspx), as the signed-in built-in admin sees them.</summary>
public class TopBarMenusTests(TopBarMenusFixture fixture) : IClassFixture<TopBarMenusFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    private async Task<string> AdminGet(string path)
    {
        using var browser = _site.Browser();
        var login = await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser");
        Assert.Equal(HttpStatusCode.Found, login.StatusCode);
        var answer = await browser.GetAsync(_site.Url(path));
        var page = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, page);
        return page;
    }

    private void ResetData() => _site.Sql(
        "DELETE FROM tblAssetGroupLink; DELETE FROM tblAssetGroups; DELETE FROM tblAssetCustom; DELETE FROM tblAssets; DELETE FROM tsysIPLocations; " +
        "DELETE FROM tsysInstallationNotifications; DELETE FROM tsysCloudConfiguration; DELETE FROM tsysHubLinks; DELETE FROM tsysreports; DELETE FROM tsysNewFeatures");

    // the text of the flyout list with this id: its entries' texts and counts
    private static string Flyout(string page, string id) =>
        Regex.Replace(Regex.Match(page, $"<div class=\"right-navbar-column\" id=\"{id}\">(.*?)</div></div>").Groups[1].Value, "<[^>]+>", " ")
            .Split(' ', StringSplitOptions.RemoveEmptyEntries).Aggregate("", (a, b) => a + " " + b).Trim();

    [Fact]
    public async Task Top_bar_search_box_gets_its_suggestion_list_from_the_scripts_the_master_loads()
    {
        var page = await AdminGet("Default.aspx");
        Assert.Contains("new hainraja.ajlist('q', param)", page);
        Assert.Contains("js/eventHandlers.js", page);
        Assert.Contains("'ajlist.js'", await AdminGet("js/eventHandlers.js"));
        Assert.Contains("hainraja.ajlist = function (id, param)", await AdminGet("js/ajlist.js"));
    }

    [Fact]
    public async Task Start_page_of_the_admin_shows_the_navigation_bar_and_the_menus_of_the_top_bar()
    {
        var page = await AdminGet("Default.aspx");
        Assert.Contains("id=\"menunotifications\"", page);     // MenuNotifications.aspx
        Assert.Contains("id=\"licensewarnings\"", page);       // WarningsFeaturesInfo.aspx, run by it for the Warnings permission
        Assert.Contains("id=\"mainlsmenu\"", page);            // NavBar.aspx
        Assert.Contains("id=\"configMenuItem\"", page);        // the admin holds Configuration
        Assert.Contains("id=\"kbmenuli\"", page);              // Knowledgebase/KnowledgebasePageActions.aspx?action=kbmenuli
        Assert.True(page.IndexOf("id=\"menunotifications\"") < page.IndexOf("id=\"mainlsmenu\""));
    }

    [Fact]
    public async Task Navigation_bar_counts_the_assets_per_domain_type_group_state_and_ip_location()
    {
        ResetData();
        _site.Sql("INSERT INTO tblAssets (AssetID, AssetName, Domain, Assettype, IPAddress) VALUES (1, 'pc1', 'CORP', -1, '10.0.0.5'), (2, 'pc2', 'CORP', -1, '10.0.1.6'), (3, 'lnx', 'LAB', 11, '192.168.1.9');" +
                  "INSERT INTO tblAssetCustom (AssetID, State) VALUES (1, 1), (2, 1), (3, 2);" +
                  "INSERT INTO tsysIPLocations (IPLocation, StartIP, EndIP) VALUES ('Office', '10.0.0.1', '10.0.0.254'), ('Lab', '192.168.1.1', '192.168.1.254');" +
                  "INSERT INTO tblAssetGroups (AssetGroupID, AssetGroup, Dynamic) VALUES (1, 'Servers', 0), (2, 'Recent', 1); INSERT INTO tblAssetGroupLink VALUES (1, 1), (3, 1);" +
                  // an OT hub the service's LinkManager stored, approved (Linked 0): the OT link leads to the cloud site's OT page
                  "INSERT INTO tsysHubLinks (HubId, HubName, ServerName, ApprovalStatus, LinkRequestDate, LinkKey) VALUES (UUID(), 'ot-hub', 'testserver', 0, NOW(), 'k');" +
                  "INSERT INTO tsysCloudConfiguration (CloudConfigurationId, SiteName, Status) VALUES (1, 'acme', 1)");
        var page = await AdminGet("MainMaster/NavBar.aspx");
        Assert.Equal("CORP 2 LAB 1", Flyout(page, "domainsMenu"));
        Assert.Equal("Linux 1 Windows 2", Flyout(page, "assetTypesMenu"));
        Assert.Equal("Servers 2", Flyout(page, "assetGroupsMenu"));
        Assert.Equal("Recent", Flyout(page, "dynGroupsMenu"));
        Assert.Equal("Lab 1 Office 1", Flyout(page, "ipLocationsMenu"));     // 10.0.1.6 lies in neither range
        Assert.Equal("Active 2 Non-active 1", Flyout(page, "assetStatesMenu"));
        Assert.Contains("<a href=\"http://127.0.0.1/acme/assets/ot\" class=\"cloudInfo\" rel=\"1\">", page);
    }

    [Fact]
    public async Task A_report_link_shows_the_reports_row_count_and_is_inactive_when_the_report_is_empty()
    {
        ResetData();
        _site.Sql("INSERT INTO tsysreports (Reportquery, Reporttitle, Total) VALUES ('web50nolocation', 'Assets without a location', 4), ('web50dnserrors', 'DNS errors', 0)");
        var page = await AdminGet("MainMaster/NavBar.aspx");
        Assert.Contains("<div class=\"navbar-link\"><a href=\"/Report/report.aspx?det=web50nolocation&amp;title=Assets%20without%20a%20location\">" +
                        "<span class=\"nav-icon\"><img src=\"/images/report.png\" width=\"12\" height=\"12\" alt=\"\" /></span><span class=\"nav-text\">Assets without a location</span>" +
                        "<span class=\"nav-amount navigation-amount\">4</span></a></div>", page);
        Assert.Contains("<div class=\"navbar-link inactive-link\"><a><span class=\"nav-icon\"><img src=\"/images/bugsmall.png\" width=\"12\" height=\"12\" alt=\"\" /></span>" +
                        "<span class=\"nav-text\">DNS errors</span><span class=\"nav-amount navigation-amount\">0</span></a></div>", page);
    }

    [Theory]
    // nothing to report: the installation menu is left out
    [InlineData(0, "", "", null, "")]
    // more assets than the (missing) licence covers
    [InlineData(3, "", "", "1", "Asset limit reached")]
    // a notification of another kind and a cloud link in error: the link counts once more, its text loses "ERROR: "
    [InlineData(0, "(0, 5, 2, 'Queue full', 'The queue is full.', 'x/y/Error.png', '/Scanning/')", "(1, 'acme', 2, 'ERROR: token expired')", "2", "Queue full|token expired|href=\"/Scanning/\"|src=\"/images/Error.png\"")]
    // the sync server is down: the cloud link in error is not counted again
    [InlineData(0, "(1, 5, 2, 'Sync server down', 'No answer.', 'Error.png', '')", "(1, 'acme', 2, 'ERROR: token expired')", "1", "Sync server down|token expired")]
    public async Task Installation_notifications_count_the_asset_limit_the_servers_notifications_and_the_cloud_link(
        int assets, string notification, string cloud, string badge, string shown)
    {
        ResetData();
        for (var i = 1; i <= assets; i++) _site.Sql($"INSERT INTO tblAssets (AssetName) VALUES ('a{i}')");
        if (notification != "") _site.Sql("INSERT INTO tsysInstallationNotifications (NotificationType, Category, Criticality, Title, Description, Icon, MenuUrl) VALUES " + notification);
        if (cloud != "") _site.Sql("INSERT INTO tsysCloudConfiguration (CloudConfigurationId, SiteName, Status, FeedbackMessage) VALUES " + cloud);
        var page = await AdminGet("MainMaster/MenuNotifications.aspx");
        if (badge == null)
        {
            Assert.DoesNotContain("id=\"scanservernotifications\"", page);
            return;
        }
        Assert.Contains($"<a href=\"#\" class=\"scanservernotifications\"><img src=\"/images/alert.png\" align=\"absbottom\" alt=\"\" width=\"16\" height=\"16\" class=\"white-invert\"/><span  style=\"margin-left: 1px;\" >{badge}</span></a>", page);
        foreach (var text in shown.Split('|')) Assert.Contains(text, page);
        Assert.DoesNotContain("ERROR: ", page);
    }

    [Fact]
    public async Task Warnings_menu_lists_the_new_features_and_without_a_licence_the_gated_ones_as_disabled()
    {
        ResetData();
        _site.Sql("INSERT INTO tsysNewFeatures (FeatureId, Version, VersionSortable, Name, Icon, IsGated) VALUES (1, '10.1', '0010000100', 'Dark mode', 'moon.png', 0), (2, '10.2', '0010000200', 'Risk insights', 'risk.png', 1)");
        var page = await AdminGet("MainMaster/WarningsFeaturesInfo.aspx");
        Assert.Contains("<span class=\"licenseWarningCount\" >3</span>", Regex.Replace(page, "\\s+", " ")); // two new features + one of them gated
        Assert.Contains("Dark mode", page);
        Assert.Contains(">Features disabled</p>", page);
        Assert.Contains("<b>Risk insights</b>", page);
        Assert.Contains("src=\"/images/risk.png\"", page);
        Assert.Contains("https://miletra.com/upgradelicense/feature/2/?data=MANUAL%7c0\"", page); // the licence reference and the asset count
    }

    [Fact]
    public async Task A_ticket_the_agent_opened_is_in_the_last_viewed_tickets_of_the_navigation_bar_with_its_type_icon()
    {
        _site.Sql("DELETE FROM htblticket; DELETE FROM htblagents; INSERT INTO htblagents (userid, active) SELECT userid, 1 FROM htblusers WHERE username = 'Unauthenticated';" +
                  "REPLACE INTO htbltickettypes (tickettypeid, typename, icon) VALUES (1, 'Incident', 'incident.png');" +
                  "INSERT INTO htblticket (ticketid, subject, fromuserid, tickettypeid, ticketstateid) VALUES (10, 'VPN drops', 1, 1, 1)");
        using var browser = _site.Browser();
        Assert.Equal(HttpStatusCode.Found, (await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await browser.GetAsync(_site.Url("helpdesk/ticket.aspx?tid=10"))).StatusCode);
        var page = await browser.GetStringAsync(_site.Url("MainMaster/NavBar.aspx"));
        Assert.Equal("#10: VPN drops", Flyout(page, "lastViewedTickets"));
        Assert.Contains("helpdesk/icons/incident.png", Regex.Match(page, "id=\"lastViewedTickets\">.*?</div></div>").Value);
    }
}
