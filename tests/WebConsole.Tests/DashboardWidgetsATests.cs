using System.Net;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace WebConsole.Tests;

public class DashboardWidgetsAFixture : IDisposable
{
    // the all reports widget lists the reports the console read at its start
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr4", true, "INSERT INTO tsysreports (Reportquery, Reporttitle) VALUES ('web50wr4seed', 'Disks & volumes')");
    public void Dispose() => Site.Dispose();
}

/// <summary>WR-4 (W6): the inventory widgets (domain, asset group, operating system, scan status, report), the report
/// dashboard configuration (configuration/Reports) and the widget configuration (configuration/Widgets).</summary>
public class DashboardWidgetsATests(DashboardWidgetsAFixture fixture) : IClassFixture<DashboardWidgetsAFixture>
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
        Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
        return await answer.Content.ReadAsStringAsync();
    }

    private object? Scalar(string sql)
    {
        using var conn = new MySqlConnection($"Server=127.0.0.1;Port=3306;Database={_site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        using var cmd = new MySqlCommand(sql, conn);
        return cmd.ExecuteScalar();
    }

    // the page's visible text, tags and scripts left out
    private static async Task<string> Text(HttpClient browser, string url)
    {
        var answer = await browser.GetAsync(url);
        Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
        var page = Regex.Replace(await answer.Content.ReadAsStringAsync(), "<(script|style).*?</(script|style)>", "", RegexOptions.Singleline);
        return Regex.Replace(Regex.Replace(page, "<[^>]+>", " "), @"\s+", " ").Trim();
    }

    [Fact]
    public async Task Report_dashboard_widget_shows_the_first_built_in_page_on_a_fresh_database()
    {
        using var browser = await Admin();
        Assert.Equal(7L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM tsysPages WHERE PageID < 8")));
        Assert.Contains("Alert Report: Report page 1", await browser.GetStringAsync(_site.Url("Widgets/DashBoard.aspx?id=40")));
    }

    [Fact]
    public async Task Inventory_widgets_count_domains_groups_operating_systems_and_connected_hubs()
    {
        using var browser = await Admin();
        _site.Sql("DELETE FROM tblAssetCustom; DELETE FROM tblAssets; DELETE FROM tblOperatingsystem; DELETE FROM tblAssetGroupLink; DELETE FROM tblAssetGroups;" +
                  "INSERT INTO tblAssets (AssetID, AssetName, Domain, Assettype, OScode) VALUES (1, 'PC-A', 'CORP', -1, '10.0.19045'), (2, 'PC-B', 'CORP', -1, '10.0.22631')," +
                  " (3, 'PC-C', 'LAB', -1, '10.0.19045'), (4, 'PC-D', 'LAB', -1, NULL);" +
                  "INSERT INTO tblAssetCustom (AssetID, State) VALUES (1, 1), (2, 1), (3, 1), (4, 2);" +
                  "INSERT INTO tblOperatingsystem (AssetID, Caption) VALUES (1, 'Windows 10'), (3, 'Windows 10');" +
                  "INSERT INTO tblAssetGroups (AssetGroupID, AssetGroup, Dynamic) VALUES (1, 'Servers', 0), (2, 'Laptops', 0), (3, 'Old PCs', 1);" +
                  "INSERT INTO tblAssetGroupLink VALUES (1, 1), (2, 1)");
        // active Windows computers per domain: scanned (with an operating system) and not scanned; PC-D is not active
        Assert.Equal("Domain CORP 1 1 LAB 1 0 Total 2 1", await Text(browser, _site.Url("Widgets/DomainOverview.aspx?id=41")));
        Assert.Equal("Static Laptops 0 Servers 2 Dynamic Old PCs config", await Text(browser, _site.Url("Widgets/GroupOverview.aspx?id=42"))); // the admin's link
        Assert.Equal("Win 10 2 Win 11 1", await Text(browser, _site.Url("Widgets/OSOverview.aspx?id=43")));

        // discovery hubs linked to a scanning server; a hub waiting for approval does not count
        _site.Sql("DELETE FROM tsysHubLinks; INSERT INTO tsysHubLinks (HubId, HubName, ServerName, ApprovalStatus) VALUES (UUID(), 'hub-a', 'testserver', 0), " +
                  "(UUID(), 'hub-b', 'testserver', 0), (UUID(), 'hub-c', 'testserver', 2)");
        Assert.Equal("2 Active discovery hubs", await Text(browser, _site.Url("Widgets/NumberOfConnectedHubs.aspx?id=48")));

        using var stranger = _site.Browser();
        var answer = await stranger.GetAsync(_site.Url("Widgets/OSOverview.aspx?id=43"));
        Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
    }

    [Fact]
    public async Task Scan_status_widget_counts_each_servers_scans_and_marks_a_server_that_stopped_polling()
    {
        using var browser = await Admin();
        _site.Sql("DELETE FROM tsysCurrentScans; DELETE FROM tsysASServers;" +
                  "INSERT INTO tsysASServers (Servername, Version, ServiceLastPolled) VALUES ('scan01', '1.0', NOW()), ('scan02', '1.0', NOW() - INTERVAL 1 HOUR);" +
                  "INSERT INTO tsysCurrentScans (Scanserver, target, scantype) VALUES ('scan01', '10.0.0.1', 4), ('scan01', '10.0.0.2', 3), ('scan01', '10.0.0.3', 3)," +
                  " ('scan01', 'PC-A', 2), ('scan01', 'PC-B', 1), ('scan01', 'PC-C', 1), ('scan02', 'PC-D', 1)");
        var text = await Text(browser, _site.Url("Widgets/ScanStatus.aspx?id=44"));
        // Windows scans: in progress (waiting), then IP scans the same way
        Assert.Contains("scan01&nbsp; &nbsp;1 (2) &nbsp; &nbsp;1 (2)", text);
        Assert.Contains("scan02&nbsp; Unavailable", text);
        Assert.Matches(@"Database size: \d+MB", text);
    }

    [Fact]
    public async Task Report_widget_saves_the_chosen_report_and_ignores_an_unknown_one()
    {
        using var browser = await Admin();
        _site.Sql("DELETE FROM tsysreports; INSERT INTO tsysreports (Reportquery, Reporttitle) VALUES ('web50wr4a', 'Computers by domain'), ('web50wr4b', 'Printers')");
        var url = _site.Url("Widgets/onereport.aspx?id=45");
        var form = await browser.GetStringAsync(url);
        Assert.Contains("<option value=\"web50wr4b\">Printers</option>", form);
        Assert.DoesNotContain("Getreport45", form);
        var viewState = Regex.Match(form, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;

        await Post(browser, url, ("__VIEWSTATE", viewState), ("report", "web50wr4a"), ("txtheight", "200"), ("txtTop", "5"));
        Assert.Equal("<state><report>web50wr4a</report><height>200</height><top>5</top></state>", Scalar("SELECT statedata FROM widgetstate WHERE widgetid = 45"));
        var page = await browser.GetStringAsync(url);
        Assert.Contains("ReportJson.aspx?det=web50wr4a&top=5&page=1", page);
        Assert.Contains("text(\"Computers by domain\")", page);

        await Post(browser, _site.Url("Widgets/onereport.aspx?id=46"), ("__VIEWSTATE", viewState), ("report", "nosuch"), ("txtheight", ""), ("txtTop", ""));
        Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM widgetstate WHERE widgetid = 46")));
    }

    [Fact]
    public async Task Number_widget_counts_a_table_or_sums_up_a_numeric_column_and_lists_only_numeric_columns()
    {
        using var browser = await Admin();
        _site.Sql("DELETE FROM tblAssetCustom; DELETE FROM tblAssets; INSERT INTO tblAssets (AssetID, AssetName, Assettype) VALUES (7, 'PC-A', -1), (9, 'PC-B', -1), (12, 'PC-C', -1)");
        var url = _site.Url("Widgets/Number.aspx?id=47");
        var viewState = Regex.Match(await browser.GetStringAsync(url), "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
        string Shown(string page) => Regex.Match(page, "numberWidgetValue\"><b>([^<]*)</b>").Groups[1].Value + " " + Regex.Match(page, "numberWidgetTitle\">([^<]*)").Groups[1].Value;

        await Post(browser, url, ("__VIEWSTATE", viewState), ("numbertitle47", "Computers"), ("numbericon47", ""), ("isreport47", "0"), ("tablename47", "tblAssets"), ("columnname47", ""), ("columnagg47", "1"));
        Assert.Equal("3 Computers", Shown(await browser.GetStringAsync(url)));
        await Post(browser, url, ("__VIEWSTATE", viewState), ("numbertitle47", "Highest id"), ("numbericon47", ""), ("isreport47", "0"), ("tablename47", "tblAssets"), ("columnname47", "AssetID"), ("columnagg47", "3"));
        Assert.Equal("12 Highest id", Shown(await browser.GetStringAsync(url)));
        // a column that is not a numeric column of the table gives no number
        await Post(browser, url, ("__VIEWSTATE", viewState), ("numbertitle47", "Names"), ("numbericon47", ""), ("isreport47", "0"), ("tablename47", "tblAssets"), ("columnname47", "AssetName"), ("columnagg47", "1"));
        Assert.Equal("0 Names", Shown(await browser.GetStringAsync(url)));

        Assert.Contains("\"Columns\":[\"AssetID\",\"AssetGroupID\"]", await Post(browser, _site.Url("Widgets/widgetactions.aspx"), ("action", "getcolumns"), ("table", "tblAssetGroupLink")));
        Assert.Contains("\"Error\":true", await Post(browser, _site.Url("Widgets/widgetactions.aspx"), ("action", "getcolumns"), ("table", "TsysConfig")));
    }

    [Fact]
    public async Task Report_dashboard_configuration_shows_the_pages_and_saves_the_advanced_settings()
    {
        using var browser = await Admin();
        var actions = _site.Url("configuration/Reports/Dashboardactions.aspx?action=");
        Assert.Contains("\"Error\":false", await Post(browser, actions + "addpage", ("pagename", "Servers"), ("pageimage", "")));
        Assert.Contains("The page name is required", await Post(browser, actions + "addpage", ("pagename", " "), ("pageimage", "")));
        await Post(browser, actions + "advancedreportoptions&refreshreports=15");
        await Post(browser, actions + "advancedreportoptions&refreshreports=1.5"); // not a whole number: kept as it was
        await Post(browser, actions + "advancedreportoptions2&assetdash=0");
        await Post(browser, actions + "advancedreportoptions4&autoadjustcolor=0");

        var page = await browser.GetStringAsync(_site.Url("configuration/Reports/Default.aspx"));
        Assert.Contains("axis=\"Pagename\"  >Servers</td>", page);
        Assert.Contains("lock disabled \" axis=\"Pagename\"  >Report page 1</td>", page);
        Assert.Contains("id=\"refreshreports\" value=\"15\"", page);
        Assert.Contains("id=\"assetdash\"  style", page);
        Assert.Contains("id=\"AutoAdjustColor\"  style", page);
    }

    [Fact]
    public async Task A_computer_asset_page_calculates_dashboard_compliance_only_while_the_setting_is_on()
    {
        _site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, OScode, Firstseen, Lastseen) VALUES (4201, 'WS-COMPLY', 'WS-COMPLY', -1, '10.0.19045', NOW(), NOW())");
        using var browser = await Admin();
        var setting = _site.Url("configuration/Reports/Dashboardactions.aspx?action=advancedreportoptions2&assetdash=");
        const string compliance = "simpleLoadIn('dashboardComplianceData'";
        await Post(browser, setting + "1");
        Assert.Contains(compliance, await browser.GetStringAsync(_site.Url("asset.aspx?AssetID=4201")));
        await Post(browser, setting + "0");
        Assert.DoesNotContain(compliance, await browser.GetStringAsync(_site.Url("asset.aspx?AssetID=4201")));
    }

    [Fact]
    public async Task Widget_configuration_lists_standard_widgets_locked_and_custom_ones_editable()
    {
        using var browser = await Admin();
        var actions = _site.Url("configuration/Widgets/WidgetActions.aspx?action=addWidget");
        Assert.Contains("\"Error\":false", await Post(browser, actions, ("controlname", "Printers"), ("pagename", "printers.aspx"), ("icon", ""), ("AssetManagement", "on")));
        Assert.Contains("Widget name and web page are required", await Post(browser, actions, ("controlname", ""), ("pagename", "")));

        var page = await browser.GetStringAsync(_site.Url("configuration/Widgets/Default.aspx"));
        Assert.Contains("<td  class=\"lock\">Domain overview</td>", page);
        Assert.Contains("<td axis=\"controlname\">Printers</td>", page);
        Assert.Contains("<td axis=\"path\" >printers.aspx</td>", page);
    }

    [Fact]
    public async Task Last_users_widget_lists_the_users_last_seen_on_an_asset_with_their_directory_name()
    {
        using var browser = await Admin();
        _site.Sql("DELETE FROM tblAssetCustom; DELETE FROM tblAssets; DELETE FROM tblADusers;" +
                  "INSERT INTO tblAssets (AssetID, AssetName, Assettype, Username, Userdomain, Lastseen) VALUES (1, 'PC-A', -1, 'jdoe', 'CORP', NOW() - INTERVAL 1 HOUR)," +
                  " (2, 'PC-B', -1, 'asmith', 'CORP', NOW()), (3, 'PC-C', -1, NULL, NULL, NOW());" +
                  "INSERT INTO tblADusers (Username, Userdomain, Displayname) VALUES ('jdoe', 'CORP', 'John Doe')");
        // most recent first, each with when it was seen; an asset without a user is left out
        Assert.Matches(@"^asmith [-\d]+ [:\d]+ PC-B John Doe [-\d]+ [:\d]+ PC-A$", await Text(browser, _site.Url("Widgets/LastUsers.aspx?id=55")));
        var page = await browser.GetStringAsync(_site.Url("Widgets/LastUsers.aspx?id=55"));
        Assert.Contains("Thumbnail.aspx?user=jdoe&domain=CORP&size=26&v=0", page);
    }

    [Fact]
    public async Task Bookmarks_widget_saves_the_rows_posted_and_shows_them_with_unsafe_links_emptied()
    {
        using var browser = await Admin();
        var url = _site.Url("Widgets/bookmarks.aspx?id=56");
        var form = await browser.GetStringAsync(url);
        var viewState = Regex.Match(form, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
        // row 2 was deleted in the form; the list is sent back to the dashboard on one line
        var saved = await Post(browser, url, ("__VIEWSTATE", viewState), ("nrBookmarks", "3"), ("title1", "Wiki"), ("link1", "https://wiki.example/"),
            ("title3", "Bad & co"), ("link3", "javascript:alert(1)"), ("save", "Save Settings"));
        Assert.Matches("append\\('<form[^\n]*bookmarks56[^\n]*Wiki</a>", saved);
        Assert.Equal("<state><Bookmarks><bookmarks><bookmark><title>Wiki</title><link>https://wiki.example/</link></bookmark><bookmark><title>Bad &amp; co</title>" +
                     "<link>javascript:alert(1)</link></bookmark></bookmarks></Bookmarks></state>", Scalar("SELECT statedata FROM widgetstate WHERE widgetid = 56"));
        var page = await browser.GetStringAsync(url);
        Assert.Contains("href=\"https://wiki.example/\">Wiki</a>", page);
        Assert.Contains("href=\"\">Bad &amp; co</a>", page);
        // mark-up in a row is refused before anything is saved
        var refused = await browser.PostAsync(url, new FormUrlEncodedContent(new Dictionary<string, string> { ["__VIEWSTATE"] = viewState, ["nrBookmarks"] = "1", ["title1"] = "<b>x</b>", ["link1"] = "x", ["save"] = "Save" }));
        Assert.Equal(HttpStatusCode.InternalServerError, refused.StatusCode);
        Assert.Contains("<title>Wiki</title>", (string)Scalar("SELECT statedata FROM widgetstate WHERE widgetid = 56")!);
        Assert.Contains("id=\"nrBookmarks\" name=\"nrBookmarks\" value=\"2\"", page);
    }

    [Fact]
    public async Task All_reports_widget_lists_the_reports_with_the_height_of_its_settings()
    {
        using var browser = await Admin();
        _site.Sql("DELETE FROM orgProfiles; INSERT INTO orgProfiles (Widget, Userid, Data) SELECT 'AllReportsWidget_58', userid, '{\"Height\":320}' FROM htblusers WHERE username = 'Unauthenticated'");
        var text = await Text(browser, _site.Url("Widgets/AllReports.aspx?id=57"));
        Assert.Contains("Search: Antivirus ARP table Cisco access points Cisco wireless clients Disks &amp; volumes Features Firewall rules Hyper-V log Hyper-V log Installed software Installed software Licence keys Linux software Linux software Mac software Windows cluster log Windows cluster log config", text);
        Assert.Contains("height: 150px", await browser.GetStringAsync(_site.Url("Widgets/AllReports.aspx?id=57")));
        Assert.Contains("height: 320px", await browser.GetStringAsync(_site.Url("Widgets/AllReports.aspx?id=58")));
        Assert.Contains("href=\"/Report/report.aspx?det=web50wr4seed&amp;title=Disks+%26+volumes\"", await browser.GetStringAsync(_site.Url("Widgets/AllReports.aspx?id=58")));
    }

    [Fact]
    public async Task VCenter_widget_keeps_its_tree_behind_the_licence_and_saves_its_settings()
    {
        using var browser = await Admin();
        _site.Sql("DELETE FROM tblVmwareVcenters; DELETE FROM tblVmwareDatacenters; DELETE FROM tblVmwareInfo; DELETE FROM tblAssets WHERE AssetID IN (20, 21);" +
                  "INSERT INTO tblAssets (AssetID, AssetName, Assettype) VALUES (20, 'vc01', -1), (21, 'esx01', -1); INSERT INTO tblVmwareVcenters (VcenterID, AssetID) VALUES (1, 20);" +
                  "INSERT INTO tblVmwareDatacenters (DatacenterID, VcenterID, Name) VALUES (1, 1, 'DC-East'); INSERT INTO tblVmwareInfo (AssetID, DatacenterID) VALUES (21, 1)");
        var url = _site.Url("Widgets/vCenterOverview.aspx?id=59");
        var page = await browser.GetStringAsync(url);
        Assert.Contains("class=\"licenseWarning\"", page); // this installation has no valid licence: no tree
        Assert.DoesNotContain("DC-East", page);

        await Post(browser, url, ("showguests", "on"), ("showstorages", "on"), ("vcenterheight", "300"));
        page = await browser.GetStringAsync(url);
        Assert.Contains("height: 300px;\" id=\"vcenters59\"", page);
        // guests show only under hosts: with hosts off its box is cleared and disabled
        Assert.Contains("name=\"showguests\"  id=\"showguests59\" disabled=\"disabled\"", page);
        await Post(browser, url, ("showhosts", "on"), ("vcenterheight", "tall"));
        Assert.Contains("height: auto;\" id=\"vcenters59\"", await browser.GetStringAsync(url));
    }

    [Fact]
    public async Task SCCM_widget_counts_the_assets_sccm_reported_per_type()
    {
        using var browser = await Admin();
        _site.Sql("DELETE FROM tblSccmAsset; DELETE FROM tblAssetCustom; DELETE FROM tblAssets;");
        Assert.Equal("No assets scanned through SCCM yet.", await Text(browser, _site.Url("Widgets/SCCMOverview.aspx?id=60")));
        _site.Sql("INSERT INTO tblAssets (AssetID, AssetName, Assettype) VALUES (1, 'PC-A', -1), (2, 'PC-B', -1), (3, 'PRN', 16), (4, 'PC-C', -1);" +
                  "INSERT INTO tblSccmAsset (AssetID) VALUES (1), (2), (3)");
        Assert.Equal("Printer 1 Windows 2", await Text(browser, _site.Url("Widgets/SCCMOverview.aspx?id=60")));
    }

    [Fact]
    public async Task Rss_search_answers_the_chosen_feed_and_refuses_an_empty_one()
    {
        using var browser = await Admin();
        var url = _site.Url("Widgets/RSS/search.aspx");
        var viewState = Regex.Match(await browser.GetStringAsync(url), "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
        Assert.StartsWith("{\"Error\":false,\"Emsg\":\"\",\"AddedRows\":[[\"https://feeds.example/news.rss\"]]", await Post(browser, url, ("__VIEWSTATE", viewState), ("selectedrss", "https://feeds.example/news.rss")));
        Assert.StartsWith("{\"Error\":true", await Post(browser, url, ("__VIEWSTATE", viewState), ("selectedrss", "")));
    }

    [Fact]
    public async Task Event_summary_widget_counts_recent_errors_per_source_for_the_chosen_domain_and_role()
    {
        using var browser = await Admin();
        _site.Sql("DELETE FROM tblNtlog; DELETE FROM tblComputersystem; DELETE FROM tblAssetCustom; DELETE FROM tblAssets;" +
                  "INSERT INTO tblAssets (AssetID, AssetName, Assettype, Domain) VALUES (1, 'SRV', -1, 'CORP'), (2, 'PC', -1, 'CORP'), (3, 'LABSRV', -1, 'LAB');" +
                  "INSERT INTO tblComputersystem (AssetID, Domainrole) VALUES (1, 3), (2, 1), (3, 3);" +
                  "INSERT INTO tblNtlog (AssetID, Eventtype, Sourcename, SourcenameID, TimeGenerated) VALUES (1, 1, 'Disk', 5, NOW()), (1, 1, 'Disk', 5, NOW())," +
                  " (1, 1, 'Old', 7, NOW() - INTERVAL 30 DAY), (1, 2, 'Warn', 8, NOW()), (2, 1, 'DCOM', 6, NOW()), (3, 1, 'Disk', 5, NOW())");
        var url = _site.Url("Widgets/eventsummary.aspx?id=62");
        var form = await browser.GetStringAsync(url);
        Assert.Contains("<div class=\"Widget_noresults\">\n        <p></p>", form.Replace("\r", "")); // nothing chosen yet
        var viewState = Regex.Match(form, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
        async Task<string> Shown(string domain, string role, string days)
        {
            await Post(browser, url, ("__VIEWSTATE", viewState), ("txtdomain", domain), ("domainrole", role), ("days", days), ("txtLegendFontSize", "14"), ("save", "x"));
            var text = await Text(browser, url);
            return string.Join(" ", Regex.Matches(text, @"(\w+) &nbsp;\((\d+)\)").Select(m => m.Groups[1].Value + ":" + m.Groups[2].Value));
        }
        Assert.Equal("Disk:2", await Shown("CORP", "2", "7"));
        Assert.Contains(".text(\" Event Summary Servers CORP (7 days)\")", await browser.GetStringAsync(url));
        Assert.Equal("DCOM:1", await Shown("CORP", "3", "7"));
        Assert.Equal("Disk:3 DCOM:1 Old:1", await Shown("", "0", "31"));
        Assert.Equal("Disk:3 DCOM:1 Old:1", await Shown("CORP", "9", "7")); // an unknown role is not saved
    }

    [Fact]
    public async Task Event_filter_widget_lists_the_recent_events_matching_all_its_filters()
    {
        using var browser = await Admin();
        _site.Sql("DELETE FROM tblNtlog; DELETE FROM tblNtlogSource; DELETE FROM tblAssetCustom; DELETE FROM tblAssets;" +
                  "INSERT INTO tblAssets (AssetID, AssetName, Assettype) VALUES (1, 'PC-A', -1), (2, 'PC-B', -1), (3, 'SRV', -1);" +
                  "INSERT INTO tblNtlogSource (SourcenameID, Sourcename) VALUES (5, 'Disk'), (6, 'DCOM');" +
                  "INSERT INTO tblNtlog (AssetID, Eventtype, Eventcode, Sourcename, SourcenameID, Message, TimeGenerated) VALUES (1, 1, 7, 'Disk', 5, 'bad block', NOW())," +
                  " (1, 1, 7, 'Disk', 5, 'old block', NOW() - INTERVAL 30 DAY), (2, 2, 51, 'Disk', 5, 'slow', NOW()), (2, 1, 10016, 'DCOM', 6, 'denied', NOW()), (3, 1, 7, 'Disk', 5, 'srv block', NOW())");
        var url = _site.Url("Widgets/eventfilter.aspx?id=65");
        var viewState = Regex.Match(await browser.GetStringAsync(url), "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
        // row 2 was deleted in the form, row 4 names no known field
        await Post(browser, url, ("__VIEWSTATE", viewState), ("nrFilters", "4"), ("selec1", "5"), ("oper1", "1"), ("filter1", "5"), ("selec3", "1"), ("oper3", "3"),
            ("filter3", "PC-%"), ("selec4", "99"), ("oper4", "1"), ("filter4", "x"), ("txttitle", "Disk events"), ("txtdays", "7"), ("txtheight", "200"), ("txttop", "10"), ("save", "x"));
        var text = await Text(browser, url);
        Assert.Equal(new[] { "PC-A - Disk 7 bad block", "PC-B - Disk 51 slow" }, Regex.Matches(text, @"PC-\w - \w+ [-\d]+ [:\d]+ \d+ [a-z ]+?(?= PC-|$)").Select(m => Regex.Replace(m.Value, @" [-\d]+ [:\d]+ ", " ")));
        Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT ExtractValue(statedata, 'count(/state/filters/filter)') FROM widgetstate WHERE widgetid = 65")));
        Assert.Contains(".text(\" Disk events\")", await browser.GetStringAsync(url));
        // one row at most
        await Post(browser, url, ("__VIEWSTATE", viewState), ("nrFilters", "0"), ("txttitle", ""), ("txtdays", "7"), ("txtheight", "200"), ("txttop", "1"), ("save", "x"));
        Assert.Single(Regex.Matches(await browser.GetStringAsync(url), "class=\"eventheader\""));
    }

    [Fact]
    public async Task Azure_widget_shows_the_scanned_resources_per_subscription_and_saves_which_levels_show()
    {
        using var browser = await Admin();
        _site.Sql("DELETE FROM tblAzureResourceGroup; DELETE FROM tblAzureVirtualMachine; DELETE FROM tblAzureNetworkInterface; DELETE FROM tblAzureDisk;" +
                  "DELETE FROM tblAzureVirtualMachineExtension; DELETE FROM tblAzureNetwork; DELETE FROM tblAzureSubnet; DELETE FROM tblAzureNetworkSecurityGroup;" +
                  "DELETE FROM tblAzureSecurityRule; DELETE FROM tblAssetCustom; DELETE FROM tblAssets;");
        // placed on a dashboard tab from its catalogue row, as the start page does
        var tab = System.Text.Json.JsonDocument.Parse(await Post(browser, _site.Url("AddTabs.aspx"), ("txtTabs", "Azure"))).RootElement.GetProperty("Emsg").GetString();
        var widget = Scalar("SELECT ControlID FROM tsysWidgets WHERE Url = 'Widgets/AzureOverview.aspx'")!.ToString()!;
        var placed = (await Post(browser, _site.Url("WidgetHandler.ashx"), ("MethodName", "GetWidgets"), ("ID", widget), ("column", "1"), ("tabID", tab!))).Split('|');
        Assert.Equal("/Widgets/AzureOverview.aspx", placed[4]);
        var id = placed[0];
        var url = _site.Url("Widgets/AzureOverview.aspx?id=" + id);
        Assert.Contains("No Azure resources scanned yet.", await Text(browser, url));
        _site.Sql("INSERT INTO tblAssets (AssetID, AssetName, Assettype) VALUES (30, 'rg-web', -1), (31, 'vm-web01', -1), (32, 'rg-data', -1);" +
                  "INSERT INTO tblAzureResourceGroup (Id, AssetId, Name, SubscriptionId) VALUES (1, 30, 'rg-web', 'sub-1'), (2, 32, 'rg-data', 'sub-1');" +
                  "INSERT INTO tblAzureVirtualMachine (Id, AssetId, AzureResourceGroupId) VALUES (1, 31, 1);" +
                  "INSERT INTO tblAzureNetworkInterface (AzureVirtualMachineId, Name) VALUES (1, 'nic-web01');" +
                  "INSERT INTO tblAzureDisk (AzureVirtualMachineId, Name, Lun) VALUES (1, 'data-web01', 0); INSERT INTO tblAzureDisk (AzureResourceGroupId, Name) VALUES (2, 'backup-disk');" +
                  "INSERT INTO tblAzureVirtualMachineExtension (AzureVirtualMachineId, Name) VALUES (1, 'MonitorAgent');" +
                  "INSERT INTO tblAzureNetwork (Id, AzureResourceGroupId, Name) VALUES (1, 1, 'vnet-web'); INSERT INTO tblAzureSubnet (AzureNetworkId, Name) VALUES (1, 'default');" +
                  "INSERT INTO tblAzureNetworkSecurityGroup (Id, AzureResourceGroupId, Name) VALUES (1, 2, 'nsg-data'); INSERT INTO tblAzureSecurityRule (AzureNetworkSecurityGroupId, Name) VALUES (1, 'allow-sql')");
        var text = await Text(browser, url);
        Assert.Contains("Subscriptions (1) sub-1 Resource Groups (2) rg-data Disks (1) backup-disk Network Security Groups (1) nsg-data Security Rules (1) allow-sql " +
                        "rg-web Virtual Machines (1) vm-web01 Network Interfaces (1) nic-web01 Disks (1) data-web01 Extensions (1) MonitorAgent Virtual Networks (1) vnet-web Subnets (1) default", text);
        Assert.Contains("asset.aspx?AssetID=31", await browser.GetStringAsync(url));

        // virtual machines and subnets off, collapsed, 250 px high
        await Post(browser, url, ("showSubscriptions", "on"), ("showResourceGroups", "on"), ("showNetworks", "on"), ("showResourceGroupDisks", "on"), ("height", "250"));
        var page = await browser.GetStringAsync(url);
        text = await Text(browser, url);
        Assert.Contains("rg-web Virtual Networks (1) vnet-web", text);
        Assert.DoesNotContain("vm-web01", text);
        Assert.DoesNotContain("Subnets (1)", text);
        Assert.Contains("height: 250px;", page);
        Assert.Contains("name=\"showVirtualMachines\" id=\"showVirtualMachines" + id + "\" />", page); // unchecked in the settings
        // a height of 100 or less is saved as auto
        await Post(browser, url, ("showSubscriptions", "on"), ("height", "80"));
        page = await browser.GetStringAsync(url);
        Assert.Contains("height: auto;", page);
        Assert.DoesNotContain("rg-web", await Text(browser, url));
    }

    [Fact]
    public async Task Chrome_os_widget_keeps_its_organizational_units_behind_the_licence()
    {
        using var browser = await Admin();
        _site.Sql("DELETE FROM tblChromeOs; DELETE FROM tblAssetCustom; DELETE FROM tblAssets; INSERT INTO tblAssets (AssetID, AssetName, Assettype) VALUES (40, 'CB-1', -1);" +
                  "INSERT INTO tblChromeOs (AssetID, OrgUnitPath) VALUES (40, '/Sales/EU')");
        var page = await browser.GetStringAsync(_site.Url("Widgets/ChromeOsOUOverview.aspx?id=67"));
        Assert.Contains("class=\"licenseWarning\"", page); // this installation has no valid licence: no units
        Assert.DoesNotContain("Sales", page);
    }
}
