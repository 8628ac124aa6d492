using System.Net;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace WebConsole.Tests;

public class DashboardWidgetsFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_w6", true);
    public void Dispose() => Site.Dispose();
}

/// <summary>Batch W6: the dashboard widgets the start page loads into its boxes (Widgets/*.aspx?id=placement) and the
/// widget configuration's actions (configuration/Widgets/WidgetActions.aspx).</summary>
public class DashboardWidgetsTests(DashboardWidgetsFixture fixture) : IClassFixture<DashboardWidgetsFixture>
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
        return (await answer.Content.ReadAsStringAsync()).Trim(); // the action pages' markup ends in a line break
    }

    private object? Scalar(string sql)
    {
        using var conn = new MySqlConnection($"Server=127.0.0.1;Port=3306;Database={_site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        using var cmd = new MySqlCommand(sql, conn);
        return cmd.ExecuteScalar();
    }

    // the widget's visible text, tags and scripts left out
    private static async Task<string> Text(HttpClient browser, string url)
    {
        var page = Regex.Replace(await browser.GetStringAsync(url), "<(script|style).*?</(script|style)>", "", RegexOptions.Singleline);
        return Regex.Replace(Regex.Replace(page, "<[^>]+>", " "), @"\s+", " ").Trim();
    }

    private void ResetAssets() => _site.Sql("DELETE FROM tblAssetCustom; DELETE FROM tblAssets; DELETE FROM tsysIPLocations");

    [Fact]
    public async Task Note_widget_saves_its_text_for_its_place_and_shows_it_again()
    {
        using var browser = await Admin();
        var form = await browser.GetStringAsync(_site.Url("Widgets/note.aspx?id=7"));
        Assert.Contains("action=\"/Widgets/note.aspx?id=7\"", form);
        var viewState = Regex.Match(form, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;

        await Post(browser, _site.Url("Widgets/note.aspx?id=7"), ("__VIEWSTATE", viewState), ("txtnote", "Order toner &amp; paper"));
        Assert.Equal("<state><note>Order toner &amp; paper</note></state>", Scalar("SELECT statedata FROM widgetstate WHERE widgetid = 7"));
        Assert.Contains(">\nOrder toner &amp; paper</textarea>", (await browser.GetStringAsync(_site.Url("Widgets/note.aspx?id=7"))).Replace("\r", ""));
        Assert.Contains("></textarea>", (await browser.GetStringAsync(_site.Url("Widgets/note.aspx?id=8"))).Replace("\r\n", "").Replace("\n", ""));

        using var stranger = _site.Browser();
        var answer = await stranger.GetAsync(_site.Url("Widgets/note.aspx?id=7"));
        Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
        Assert.Contains("login.aspx", answer.Headers.Location!.ToString());
    }

    [Fact]
    public async Task Web_site_widget_shows_the_saved_url_or_that_of_the_day()
    {
        using var browser = await Admin();
        var url = _site.Url("Widgets/Iframe.aspx?id=9");
        var viewState = Regex.Match(await browser.GetStringAsync(url), "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
        var today = new[] { "sun", "mon", "tue", "wed", "thu", "fri", "sat" }[(int)DateTime.Now.DayOfWeek] + "URL";
        string Shown(string page) => Regex.Match(page, "height:(\\d+)px;\">\\s*<iframe[^>]* src=\"([^\"]*)\"").Groups.Values.Skip(1).Aggregate("", (a, g) => a + g.Value + " ") +
                                     Regex.Match(page, "#WTitle9', window.top.document\\).text\\(\"([^\"]*)\"").Groups[1].Value;

        await Post(browser, url, ("__VIEWSTATE", viewState), ("siteURL", "http://127.0.0.1/status"), ("siteHeight", "450"), ("siteTitle", "Status"));
        Assert.Equal("450 http://127.0.0.1/status Status", Shown(await browser.GetStringAsync(url)));
        // with daily URLs on, the day's URL wins; a height that is no number keeps the default, an empty title the widget's name
        await Post(browser, url, ("__VIEWSTATE", viewState), ("siteURL", "http://127.0.0.1/status"), ("siteHeight", "tall"), ("siteTitle", ""),
            ("dailyURL9", "on"), (today, "http://127.0.0.1/today"));
        Assert.Equal("300 http://127.0.0.1/today iFrame", Shown(await browser.GetStringAsync(url)));
    }

    [Fact]
    public async Task Report_dashboard_widget_shows_the_chosen_pages_reports_by_priority()
    {
        _site.Sql("DELETE FROM tsysHomepage; DELETE FROM tsysPages; DELETE FROM tsysreports;" +
                  "INSERT INTO tsysreports (Reportquery, Reporttitle, Total) VALUES ('nofw', 'Without firewall', 3), ('lowdisk', 'Low disk space', 0), ('noav', 'No antivirus', NULL), ('new', 'New today', 5);" +
                  "INSERT INTO tsysPages (PageID, Pagename) VALUES (1, 'Alerts'), (2, 'Servers');" +
                  "INSERT INTO tsysHomepage (PageID, HomepageQuery, Priority, Sortorder, Showcolor) VALUES " +
                  "(1, 'nofw', 1, 2, 1), (1, 'lowdisk', 1, 1, 1), (1, 'noav', 2, 1, 1), (1, 'new', 3, 1, 0), (2, 'new', 1, 1, 1)");
        using var browser = await Admin();
        var url = _site.Url("Widgets/DashBoard.aspx?id=11");
        var page = await browser.GetStringAsync(url);
        // without a saved choice the first page; reports in priority and sort order, a report without a total as an error
        Assert.Equal("Page: Alerts Servers High priority Low disk space (0) Without firewall (3) Important ##ERROR: Cannot open report No antivirus Informational New today (5) config",
            await Text(browser, url));
        Assert.Contains("<option selected=\"selected\" value=\"1\">Alerts</option>", page);
        Assert.Contains("$('#drbox11').load('/Widgets/DashBoard.aspx?id=11'); }, 300000)", page);

        var viewState = Regex.Match(page, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
        await Post(browser, url, ("__VIEWSTATE", viewState), ("SelectPage", "2"));
        Assert.Equal("Page: Alerts Servers High priority New today (5) config", await Text(browser, url));
        await Post(browser, url, ("__VIEWSTATE", viewState), ("SelectPage", "99"));
        Assert.Equal("<state><page>2</page></state>", Scalar("SELECT statedata FROM widgetstate WHERE widgetid = 11"));
    }

    [Fact]
    public async Task Report_dashboard_configuration_adds_orders_and_removes_reports_of_a_page()
    {
        _site.Sql("DELETE FROM tsysHomepage; DELETE FROM tsysPages; DELETE FROM tsysreports;" +
                  "INSERT INTO tsysreports (Reportquery, Reporttitle) VALUES ('nofw', 'Without firewall'), ('lowdisk', 'Low disk space'), ('noav', 'No antivirus');" +
                  "INSERT INTO tsysPages (PageID, Pagename) VALUES (1, 'Alerts'); INSERT INTO tsysHomepage (HomepageID, PageID, HomepageQuery, Priority, Sortorder) VALUES (1, 1, 'nofw', 1, 1)");
        var actions = _site.Url("configuration/Reports/Dashboardactions.aspx");
        using var browser = await Admin();

        // the add dialog offers the reports not yet on the page
        var dialog = await browser.GetStringAsync(actions + "?action=addreport&to=sort2_1");
        Assert.Equal(new[] { "lowdisk", "noav" }, Regex.Matches(dialog, "<li id=\"([^\"]+)\">").Select(m => m.Groups[1].Value));
        var viewState = Regex.Match(dialog, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
        var added = await Post(browser, actions + "?action=addreport&to=sort2_1", ("__VIEWSTATE", viewState), ("selected", "[\"noav\",\"lowdisk\",\"gone\"]"));
        var ids = Regex.Matches(added, @"\[(\d+),").Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal($"[[{ids[0]},\"No antivirus\"],[{ids[1]},\"Low disk space\"]]", added);
        Assert.Equal("noav 2 1,lowdisk 2 2", Scalar("SELECT GROUP_CONCAT(CONCAT_WS(' ', HomepageQuery, Priority, Sortorder) ORDER BY Sortorder) FROM tsysHomepage WHERE Priority = 2"));

        // a report dragged to another list, in the list's order
        await Post(browser, actions + $"?action=saveprior&reportadded=false&id=sort3_1", ($"{ids[1]}[]", ids[1]), ("1[]", "1"));
        await Post(browser, actions + "?action=showcolor&id=1&value=false");
        await Post(browser, actions + $"?action=removereport&id={ids[0]}_{ids[0]}");
        Assert.Equal("lowdisk 3 1 1,nofw 3 2 0", Scalar("SELECT GROUP_CONCAT(CONCAT_WS(' ', HomepageQuery, Priority, Sortorder, Showcolor) ORDER BY Sortorder) FROM tsysHomepage"));
        Assert.Contains("<li id=\"1_1\">", await browser.GetStringAsync(actions + "?action=showdashboarddetails&id=1"));

        viewState = Regex.Match(await browser.GetStringAsync(actions + "?action=addpage"), "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
        Assert.Equal("{\"Error\":true,\"Emsg\":\"The page name is required\"}", await Post(browser, actions + "?action=addpage", ("__VIEWSTATE", viewState), ("pagename", " ")));
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Post(browser, actions + "?action=addpage", ("__VIEWSTATE", viewState), ("pagename", "Servers"), ("pageimage", "")));
        Assert.Equal("Servers dashboardsm.gif", Scalar("SELECT CONCAT_WS(' ', Pagename, image) FROM tsysPages WHERE PageID <> 1"));
    }

    [Fact]
    public async Task Overview_widgets_count_and_list_the_assets_and_users()
    {
        ResetAssets();
        _site.Sql("INSERT INTO tsysIPLocations (LocationID, IPLocation) VALUES (1, 'Office'), (2, 'Lab'), (3, '');" +
                  "INSERT INTO tblAssets (AssetID, AssetName, Assettype, OScode, IPAddress, LocationID, Lastseen) VALUES " +
                  "(1, 'pc1', -1, '10.0.22631', '10.0.0.5', 1, '2026-12-17 10:00:00'), (2, 'pc2', -1, NULL, '10.0.0.6', 1, '2026-12-16 08:00:00'), " +
                  "(3, 'lnx', 11, NULL, '192.168.1.9', 2, '2026-12-18 09:30:00'), (4, 'prn', 16, NULL, '10.0.0.7', 1, NULL), (5, 'cam', 16, NULL, '', 3, NULL), (6, 'nas', 16, NULL, '10.9.0.1', 3, NULL);" +
                  "INSERT INTO tblAssetCustom (AssetID, State, Manufacturer, Model) VALUES (1, 1, 'Dell', 'OptiPlex 7090'), (2, 1, 'Dell', 'OptiPlex 7090'), " +
                  "(3, 1, 'Dell', 'Latitude 5420'), (4, 2, 'HP', 'LaserJet'), (5, 1, NULL, NULL), (6, 1, '', NULL)");
        using var browser = await Admin();

        // last seen first; a Windows asset shows the icon of its OS, others that of their type; never seen assets are left out
        var last = await browser.GetStringAsync(_site.Url("Widgets/LastAssets.aspx?id=2"));
        Assert.Equal(new[] { "lnx|linux10.png", "pc1|win11.png", "pc2|windows10.png" },
            Regex.Matches(last, "images/([^\"]+)\".*?AssetID=\\d+\">([^<]+)<", RegexOptions.Singleline).Select(m => m.Groups[2].Value + "|" + m.Groups[1].Value));
        Assert.Contains("$('#drbox2').load('/Widgets/LastAssets.aspx?id=2'); }, 30000)", last);

        Assert.Equal("Linux 1 Printer 3 Windows 2 config", await Text(browser, _site.Url("Widgets/AssetOverview.aspx?id=3")));
        // active assets with an IP address; a location without a name counts as undefined
        Assert.Equal("Undefined 1 Lab 1 Office 2 config", await Text(browser, _site.Url("Widgets/IPLocations.aspx?id=4")));
        Assert.EndsWith("Dell (3) OptiPlex 7090 (2) Latitude 5420 (1) HP (1) LaserJet (1)", await Text(browser, _site.Url("Widgets/CompModel.aspx?id=5")));
        // active assets only
        Assert.Equal("Dell 3", await Text(browser, _site.Url("Widgets/ManufacturerOverview.aspx?id=8")));
        _site.Sql("UPDATE tblAssets SET Scanserver = IF(AssetID < 3, 'SRV1', IF(AssetID = 3, '', 'SRV2'))");
        Assert.Equal("SRV1 2 SRV2 2", await Text(browser, _site.Url("Widgets/ScanserverAssetsOverview.aspx?id=9")));
        _site.Sql("DELETE FROM tblSoftware; DELETE FROM tblSoftwareUni; INSERT INTO tblSoftwareUni (SoftID, softwareName, SoftwarePublisher) VALUES " +
                  "(1, 'Office', 'Microsoft'), (2, 'Teams', 'Microsoft'), (3, 'Firefox', 'Mozilla'), (4, 'tool', NULL); INSERT INTO tblSoftware (AssetID, softID) VALUES (1, 1), (2, 1), (1, 2), (1, 3), (2, 4)");
        Assert.Equal("Microsoft 3 Mozilla 1", await Text(browser, _site.Url("Widgets/PublisherOverview.aspx?id=14")));
        // Windows computers by chassis; one without enclosure data is not scanned
        _site.Sql("DELETE FROM tblSystemEnclosure; INSERT INTO tblSystemEnclosure (AssetID, ChassisTypes) VALUES (1, 9), (4, 3)");
        Assert.Equal("Laptop : 1 Not scanned : 1", await Text(browser, _site.Url("Widgets/ChassisOverview.aspx?id=15")));
        _site.Sql("UPDATE tblAssets SET Assettype = 296 WHERE AssetID IN (5, 6)");
        Assert.Equal("2 OT assets", await Text(browser, _site.Url("Widgets/NumberOfOtAssets.aspx?id=16")));

        _site.Sql("DELETE FROM tblADusers; INSERT INTO tblADusers (Username, Userdomain, Company, Department, Enabled) VALUES " +
                  "('a', 'CORP', 'Acme', 'Sales', 1), ('b', 'CORP', 'Acme', 'Sales', 0), ('c', 'CORP', 'Acme', 'IT', 1), ('d', 'CORP', NULL, NULL, 1)");
        Assert.Equal("Show all Blank company (1/1 Enabled) Blank department (1/1) Acme (2/3 Enabled) IT (1/1) Sales (1/2)",
            await Text(browser, _site.Url("Widgets/UserDepartments.aspx?id=10")));

        // the OU tree of each domain from the users' OUs: a unit's users as enabled/total, units below it folded
        _site.Sql("DELETE FROM tblADusers; INSERT INTO tblADusers (Username, Userdomain, OU, Enabled) VALUES " +
                  "('a', 'CORP', 'OU=Sales,OU=Europe,DC=corp,DC=local', 1), ('b', 'CORP', 'OU=Sales,OU=Europe,DC=corp,DC=local', 0), " +
                  "('c', 'CORP', 'OU=Europe,DC=corp,DC=local', 1), ('d', 'CORP', 'CN=Users,DC=corp,DC=local', 1), ('e', 'LAB', 'OU=Test,DC=lab,DC=local', 1)");
        var tree = await browser.GetStringAsync(_site.Url("Widgets/UserOUOverview.aspx?id=12"));
        Assert.Equal("Show all CORP (3/4 Enabled) Users (1/1) Europe (1/1) Sales (1/2) LAB (1/1 Enabled) Test (1/1)", await Text(browser, _site.Url("Widgets/UserOUOverview.aspx?id=12")));
        Assert.Matches("Europe</a> <span class=\"lg\">\\(1/1\\)</span><div style=\"padding-left: 10px; display: none;\">.*?@ou=OU%3dSales%2cOU%3dEurope", tree);
        Assert.Equal(2, Regex.Matches(tree, "images/ar3.png").Count); // the last unit of each domain's tree
        _site.Sql("DELETE FROM tblADComputers; INSERT INTO tblADComputers (AssetID, ADObjectID, OU, Enabled) VALUES " +
                  "(1, 1, 'OU=Servers,OU=HQ,DC=corp,DC=local', 1), (2, 2, 'OU=HQ,DC=corp,DC=local', 0), (3, 3, 'CN=Computers,DC=lab,DC=local', 1);" +
                  "UPDATE tblAssets SET Domain = IF(AssetID = 3, 'LAB', 'CORP')");
        Assert.Equal("Show all CORP (1/2 Enabled) HQ (0/1) Servers (1/1) LAB (1/1 Enabled) Computers (1/1)", await Text(browser, _site.Url("Widgets/CompOUOverview.aspx?id=13")));
    }

    [Fact]
    public async Task Widget_configuration_adds_changes_and_deletes_custom_widgets_only()
    {
        var icons = Path.Combine(_site.Root, "Website", "WidgetsCustom", "images");
        Directory.CreateDirectory(icons);
        foreach (var f in new[] { "queue.png", "widget.png", "readme.txt" }) File.WriteAllText(Path.Combine(icons, f), "");
        var actions = _site.Url("configuration/Widgets/WidgetActions.aspx");
        using var browser = await Admin();

        var dialog = await browser.GetStringAsync(actions + "?action=addWidget");
        Assert.Equal(new[] { "queue.png", "widget.png" }, Regex.Matches(dialog, "<option value=\"([^\"]+)\"").Select(m => m.Groups[1].Value));
        var viewState = Regex.Match(dialog, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;

        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Post(browser, actions + "?action=addWidget", ("__VIEWSTATE", viewState),
            ("controlname", "Queue"), ("pagename", "queue.aspx"), ("icon", "queue.png"), ("Helpdesk", "on"), ("Canedit", "on")));
        Assert.Equal("{\"Error\":true,\"Emsg\":\"Widget name and web page are required\"}", await Post(browser, actions + "?action=addWidget",
            ("__VIEWSTATE", viewState), ("controlname", " "), ("pagename", "x.aspx"), ("icon", "queue.png")));
        var id = Scalar("SELECT ControlID FROM tsysWidgets WHERE Custom = 1 AND Url = 'WidgetsCustom/queue.aspx'")!.ToString()!;
        Assert.Equal("WidgetsCustom/images/queue.png|1|2", Scalar($"SELECT CONCAT(Icon, '|', CanEdit, '|', Category) FROM tsysWidgets WHERE ControlID = {id}"));

        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Post(browser, actions + "?action=widgettable", ("rid", id), ("controlname", "Ticket queue")));
        await Post(browser, actions + "?action=CHKwidgettable", ("rid", id), ("IsAssetManagement", "1"));
        await Post(browser, actions + "?action=CHKwidgettable", ("rid", id), ("Canedit", "0"));
        Assert.Equal("{\"Error\":true,\"Emsg\":\"Unknown icon\"}", await Post(browser, actions + "?action=SELECTwidgettable", ("rid", id), ("icon", "../web.config")));
        await Post(browser, actions + "?action=SELECTwidgettable", ("rid", id), ("icon", "widget.png"));
        Assert.Equal("Ticket queue|WidgetsCustom/images/widget.png|0|3", Scalar($"SELECT CONCAT(Controlname, '|', Icon, '|', CanEdit, '|', Category) FROM tsysWidgets WHERE ControlID = {id}"));

        // the standard widgets are fixed
        Assert.Equal("{\"Error\":true,\"Emsg\":\"Widget not found\"}", await Post(browser, actions + "?action=widgettable", ("rid", "1"), ("controlname", "x")));
        Assert.Equal("{\"Error\":true,\"Emsg\":\"Widget not found\"}", await Post(browser, actions + "?action=delwidgets", ("rid", "1")));

        _site.Sql($"INSERT INTO tsysTabControls (TabID, ControlID) VALUES (1, {id})");
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Post(browser, actions + "?action=delwidgets", ("rid", id)));
        Assert.Equal(0L, Scalar($"SELECT COUNT(*) FROM tsysWidgets WHERE ControlID = {id}"));
        Assert.Equal(0L, Scalar($"SELECT COUNT(*) FROM tsysTabControls WHERE ControlID = {id}"));
    }
}
