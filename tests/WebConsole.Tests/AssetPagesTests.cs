using System.Net;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace WebConsole.Tests;

/// <summary>The console's asset pages with assets of their own: asset master and asset page, its tabs, edit and save,
/// the assets list, quick search, the import upload and the not-found page.</summary>
public class AssetPagesFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_assets", true);

    public AssetPagesFixture()
    {
        Site.Sql("INSERT INTO tsysIPLocations (IPLocation, StartIP, EndIP) VALUES ('Head office', '127.0.0.1', '127.0.0.254')");
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Domain, IPAddress, Mac, OScode, Memory, Uptime, Processor, Processors, Firstseen, Lastseen, Username, Userdomain) VALUES " +
                 "(1, 'WS-ALPHA', 'WS-ALPHA', -1, 'CORP', '127.0.0.1', '00:11:22:33:44:55', '10.0.19045', 17179869184, 93784, 'Intel(R) Core(TM) i5', 1, NOW(), NOW(), 'jdoe', 'CORP'), " +
                 "(2, 'printer-2', 'printer-2', 16, NULL, '10.9.9.9', NULL, NULL, NULL, NULL, NULL, NULL, NOW(), NULL, NULL, NULL)");
        Site.Sql("INSERT INTO tblAssetCustom (AssetID, Manufacturer, Model, Serialnumber, Contact, Custom1) VALUES (1, 'Dell Inc.', 'OptiPlex 7090', 'ABC1234', 'Jane', 'blue'), (2, 'HP', 'LaserJet', NULL, NULL, NULL)");
        Site.Sql("UPDATE tsysAssetCustomNames SET Displayname = 'Colour' WHERE ID = 1");
        Site.Sql("INSERT INTO tblADusers (Username, Userdomain, Displayname) VALUES ('jdoe', 'CORP', 'John Doe')");
        Site.Sql("INSERT INTO tblAssetGroups (AssetGroupID, AssetGroup) VALUES (1, 'Laptops'), (2, 'Servers')");
        Site.Sql("INSERT INTO tblNtlog (AssetID, Logfile, Eventtype, Eventcode, Sourcename, Message, TimeGenerated) VALUES " +
                 "(1, 'System', 1, 7001, 'Service Control Manager', 'The service failed', NOW()), (1, 'Application', 2, 1000, 'Application Error', 'Faulting app', NOW() - INTERVAL 1 DAY)");
        Site.Sql("INSERT INTO tblAssetComments (AssetID, Comment, AddedBy) VALUES (1, 'Replaced disk', 'admin')");
        Site.Sql("INSERT INTO tblAssetDocs (AssetID, Docname, Docguid, AddedBy) VALUES (1, 'invoice.pdf', '0f8fad5b-d9cb-469f-a165-70867728950e', 'admin')");
        Site.Sql("INSERT INTO htblusers (userid, username, userdomain, name, email, telephone, company, description) VALUES (50, 'jdoe', 'CORP', 'John Doe', 'jdoe@corp.example', '+32 9 000', 'Contoso', 'Night shift')");
        Site.Sql("REPLACE INTO htbltickettypes (tickettypeid, typename, icon) VALUES (1, 'Incident', 'incident.png'); INSERT INTO htblticketstates (ticketstateid, statename, color) VALUES (1, 'Open', '#ff0000')");
        Site.Sql("INSERT INTO htblticket (subject, fromuserid, tickettypeid, ticketstateid, spam) VALUES ('Printer jams', 50, 1, 1, 0), ('Cheap watches', 50, 1, 1, 1)");
        Site.Sql("INSERT INTO htblticketasset (ticketid, assetid) SELECT ticketid, 1 FROM htblticket WHERE subject = 'Printer jams'");
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, Assettype, IPAddress, Firstseen) VALUES (3, 'MAC-1', 13, '127.0.0.3', NOW())");
        Site.Sql("INSERT INTO tblMacApplications (AssetID, Name, Version, Approved) VALUES (3, 'Safari', '17.1', 1), (3, 'Zoom', '5.0', 2)");
        Site.Sql("INSERT INTO tsysAssetRelationTypes (RelationTypeID, Name, IsUserRelation, Icon16) VALUES (1, 'Connected to', 0, 'link.png'), (2, 'Used by', 1, 'user.png')");
        Site.Sql("INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type, Comments) VALUES (1, 3, 1, 'USB cable')");
        Site.Sql("INSERT INTO tblAssetUserRelations (AssetID, Type, Username, Userdomain, Comments) VALUES (1, 2, 'jdoe', 'CORP', 'owner')");
    }

    public async Task<HttpClient> Admin()
    {
        var browser = Site.Browser();
        await ConsoleSite.PostLogin(browser, Site.Url("login.aspx"), "", "", "defaultuser");
        return browser;
    }

    public object? Scalar(string sql)
    {
        using var conn = new MySqlConnection($"Server=127.0.0.1;Port=3306;Database={Site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        using var cmd = new MySqlCommand(sql, conn);
        return cmd.ExecuteScalar();
    }

    public void Dispose() => Site.Dispose();
}

public class AssetPagesTests(AssetPagesFixture fixture) : IClassFixture<AssetPagesFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    private static string Text(string html) => Regex.Replace(Regex.Replace(html, "<[^>]+>", " "), @"\s+", " ");

    [Fact]
    public async Task Asset_page_shows_the_asset_on_the_asset_master_with_its_summary_and_tabs()
    {
        using var browser = await fixture.Admin();
        var answer = await browser.GetAsync(_site.Url("asset.aspx?AssetID=1"));
        var page = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, page);
        Assert.Contains("<span id=\"assetname\">WS-ALPHA</span>", page);
        // header line: IP, domain (a Windows asset shows its domain in place of its MAC) and uptime 93784 s
        Assert.Contains("127.0.0.1&nbsp;-&nbsp;CORP&nbsp;-&nbsp;<span><strong>Uptime:</strong>&nbsp;1day(s) 2 h 3 m</span>", page);
        var text = Text(page);
        Assert.Contains("Manufacturer: Dell Inc.", text);
        Assert.Contains("Memory: 16 GB RAM", text);
        Assert.Contains("Processor: Intel Core i5", text);      // (R) and (TM) dropped
        Assert.Contains("Express code: 22453156048", text);     // Dell service tag ABC1234 in base 10
        Assert.Contains("IP location: Head office", text);
        foreach (var tab in new[] { "asset.aspx", "editasset.aspx", "events.aspx", "hist.aspx", "uptime.aspx", "AssetTickets.aspx", "AssetComments.aspx", "AssetDocs.aspx" })
            Assert.Contains($"<a href=\"/{tab}?AssetID=1\">", page);
    }

    [Fact]
    public async Task An_asset_that_does_not_exist_sends_the_browser_to_the_not_found_page()
    {
        using var browser = await fixture.Admin();
        var answer = await browser.GetAsync(_site.Url("asset.aspx?AssetID=424242"));
        Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
        Assert.Equal("/AssetNotFound.aspx", answer.Headers.Location!.OriginalString);
        var notFound = await browser.GetStringAsync(_site.Url("AssetNotFound.aspx"));
        Assert.Contains("Could not find this asset in the database.", notFound);
    }

    [Theory]
    [InlineData("asset.aspx?AssetID=1")]
    [InlineData("Assets.aspx")]
    public async Task Without_login_the_asset_pages_send_the_browser_to_the_login(string page)
    {
        using var browser = _site.Browser();
        var answer = await browser.GetAsync(_site.Url(page));
        Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
        Assert.StartsWith("/login.aspx?ReturnUrl=", answer.Headers.Location!.OriginalString);
    }

    [Theory]
    [InlineData("events.aspx?AssetID=1", "Service Control Manager Event 7001 System")]
    [InlineData("events.aspx?AssetID=1&source=Application%20Error", "Application Error Event 1000 Application")]
    [InlineData("hist.aspx?AssetID=1", "First added")]
    [InlineData("AssetComments.aspx?AssetID=1", "Replaced disk")]
    [InlineData("AssetDocs.aspx?AssetID=1", "invoice.pdf")]
    [InlineData("AssetTickets.aspx?AssetID=1", "Printer jams &nbsp;Incident Open John Doe")]
    [InlineData("uptime.aspx?AssetID=1", "Uptime Week Calendar")]
    [InlineData("uptime.aspx?AssetID=1&maindet=month", "Month Calendar")]   // the month view runs AssetUptime.aspx with the last seen time
    public async Task Each_tab_of_the_asset_shows_its_rows(string page, string expected)
    {
        using var browser = await fixture.Admin();
        var answer = await browser.GetAsync(_site.Url(page));
        var html = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, html);
        Assert.Contains(expected, Text(html));
        Assert.Contains("<span id=\"assetname\">WS-ALPHA</span>", html); // under the asset master
    }

    [Fact]
    public async Task A_mac_gets_a_software_tab_listing_its_software_with_its_approval()
    {
        using var browser = await fixture.Admin();
        Assert.DoesNotContain("softmac.aspx", await browser.GetStringAsync(_site.Url("asset.aspx?AssetID=1"))); // not for Windows
        Assert.Contains("<a href=\"/softmac.aspx?AssetID=3\">Software</a>", await browser.GetStringAsync(_site.Url("asset.aspx?AssetID=3")));
        var page = await browser.GetStringAsync(_site.Url("softmac.aspx?AssetID=3"));
        foreach (var expected in new[] { ">Safari</a>", ">Zoom</a>", "title=\"Approved\"", "title=\"Not approved\"" })
            Assert.Contains(expected, page);
        var none = await browser.GetStringAsync(_site.Url("softmac.aspx?AssetID=1"));
        Assert.True(none.Contains("No information found"), none.Substring(Math.Max(0, none.IndexOf("assetdetail"))));
    }

    [Fact]
    public async Task A_macs_software_tab_exports_its_software_through_its_export_link()
    {
        using var browser = await fixture.Admin();
        var page = await browser.GetStringAsync(_site.Url("softmac.aspx?AssetID=3"));
        var link = WebUtility.HtmlDecode(Regex.Match(page, "export\\.aspx\\?export=csv[^\"]*").Value);
        Assert.Equal("export.aspx?export=csv&det=web50softwaremac&@assetid=3", link);
        var csv = await browser.GetAsync(_site.Url(link));
        Assert.Equal(200, (int)csv.StatusCode);   // (a report tsysreports did not name: 404)
        Assert.Contains("Safari,17.1", await csv.Content.ReadAsStringAsync());
    }

    [Theory]
    [InlineData("Map.aspx?new=1", "<title>Miletra | New location</title>")]
    [InlineData("Map.aspx?new=1&aid=1", "daasset[1] = 'WS-ALPHA';")]   // a new location for an asset: the asset is placed on it
    [InlineData("Map.aspx?AssetID=2", "<title>printer-2")]
    public async Task Location_map_page_shows_the_location_or_a_new_one(string page, string expected)
    {
        using var browser = await fixture.Admin();
        var answer = await browser.GetAsync(_site.Url(page));
        var html = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, html);
        Assert.Contains(expected, html);
    }

    [Fact]
    public async Task Custom_asset_page_frames_the_sites_custom_page_for_the_asset()
    {
        using var browser = await fixture.Admin();
        var page = await browser.GetStringAsync(_site.Url("CustomAssetPage.aspx?AssetID=1"));
        Assert.Contains("<iframe id=\"CustomPageIframe\" src=\"/CustomAssetPage/?AssetID=1\">", page);
    }

    [Theory]
    [InlineData(true)]   // an agent (with every permission) sees the user's tickets, spam left out
    [InlineData(false)]  // anyone else only on their own profile
    public async Task Helpdesk_user_page_shows_the_users_details_and_the_tickets_the_viewer_may_see(bool agent)
    {
        _site.Sql(agent ? "INSERT IGNORE INTO htblagents (userid, active) SELECT userid, 1 FROM htblusers WHERE userdomain = '..'" : "DELETE FROM htblagents");
        using var browser = await fixture.Admin();
        var answer = await browser.GetAsync(_site.Url("hduser.aspx?uid=50"));
        var text = Text(await answer.Content.ReadAsStringAsync());
        Assert.True(answer.StatusCode == HttpStatusCode.OK, text);
        foreach (var expected in new[] { "Name: &nbsp; John Doe", "Description: &nbsp; Night shift", "Company: &nbsp; Contoso", "jdoe@corp.example" })
            Assert.Contains(expected, text);
        Assert.Equal(agent, text.Contains("Tickets (1)"));
        Assert.Equal(agent, text.Contains("Printer jams"));
        Assert.DoesNotContain("Cheap watches", text);
    }

    [Fact]
    public async Task The_source_filter_of_the_events_tab_leaves_out_other_sources()
    {
        using var browser = await fixture.Admin();
        var text = Text(await browser.GetStringAsync(_site.Url("events.aspx?AssetID=1&source=Application%20Error")));
        Assert.DoesNotContain("The service failed", text);
    }

    [Fact]
    public async Task Editing_an_asset_saves_its_fields_groups_and_custom_field_and_shows_the_asset()
    {
        using var browser = await fixture.Admin();
        var form = await browser.GetStringAsync(_site.Url("editasset.aspx?AssetID=2"));
        Assert.Contains("name=\"assetname\"", form);
        Assert.Contains("Laptops", form); // the groups it can join

        var answer = await browser.PostAsync(_site.Url("editasset.aspx?AssetID=2"), new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["assetname"] = "printer-2b", ["assettype"] = "16", ["ipaddress"] = "10.9.9.10", ["manufacturer"] = "Brother", ["model"] = "HL-L2350",
            ["state"] = "2", ["customfield1"] = "green", ["assetgroups"] = "1", ["purchased"] = "2024-01-15", ["comments"] = "moved",
        }));
        Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
        Assert.Equal("/asset.aspx?AssetID=2", answer.Headers.Location!.OriginalString);
        Assert.Equal("printer-2b|10.9.9.10|Brother|2|green|2024-01-15|1",
            fixture.Scalar("SELECT CONCAT_WS('|', a.AssetName, a.IPAddress, c.Manufacturer, c.State, c.Custom1, DATE(c.PurchaseDate), " +
                           "(SELECT COUNT(*) FROM tblAssetGroupLink WHERE AssetID = 2 AND AssetGroupID = 1)) FROM tblAssets a JOIN tblAssetCustom c ON c.AssetID = a.AssetID WHERE a.AssetID = 2"));
        var text = Text(await browser.GetStringAsync(_site.Url("asset.aspx?AssetID=2")));
        Assert.Contains("Manufacturer: Brother", text);
        Assert.Contains("State: Non-active", text);
    }

    [Fact]
    public async Task Asset_page_shows_what_the_ip_scan_found_of_the_device()
    {
        // the IP scan keeps its probes' banners, the SNMP object ID and the DNS name in tblAssetCustom (IpScanner.SaveAssetCustomFields)
        _site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, IPAddress, Firstseen) VALUES (905, 'nas-5', 'nas-5', 0, '127.0.0.5', NOW());" +
                  "INSERT INTO tblAssetCustom (AssetID, HTTPTitle, HttpsServer, SSHServer, SnmpOID, DNSName) VALUES " +
                  "(905, 'NAS login', 'nginx', 'SSH-2.0-OpenSSH_9.2', '1.3.6.1.4.1.8072.3.2.10', 'nas-5.corp.example')");
        using var browser = await fixture.Admin();
        var text = Text(await browser.GetStringAsync(_site.Url("asset.aspx?AssetID=905")));
        foreach (var row in new[] { "Http title: NAS login", "Https server: nginx", "SSH server: SSH-2.0-OpenSSH_9.2", "OID: 1.3.6.1.4.1.8072.3.2.10", "DNS name: nas-5.corp.example" })
            Assert.Contains(row, text);
    }

    [Fact]
    public async Task Asset_summary_links_carry_their_report_parameters_escaped_once()
    {
        using var browser = await fixture.Admin();
        var page = await browser.GetStringAsync(_site.Url("asset.aspx?AssetID=1"));
        Assert.Contains("<a href=\"/Report/report.aspx?det=Web50getdomain&amp;@domain=CORP&amp;title=Computers in CORP\">CORP</a>", page);
    }

    [Fact]
    public async Task A_new_asset_from_the_edit_page_is_created_and_shown()
    {
        using var browser = await fixture.Admin();
        var name = "NEW-" + Guid.NewGuid().ToString("N")[..8];
        var answer = await browser.PostAsync(_site.Url("editasset.aspx?new=1"), new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["assetname"] = name, ["assettype"] = "11", ["ipaddress"] = "127.0.0.2", ["domain"] = "IGNORED", ["state"] = "1",
        }));
        Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
        var id = Convert.ToInt32(fixture.Scalar($"SELECT AssetID FROM tblAssets WHERE AssetName = '{name}'"));
        Assert.Equal($"/asset.aspx?AssetID={id}", answer.Headers.Location!.OriginalString);
        Assert.Equal(DBNull.Value, fixture.Scalar($"SELECT Domain FROM tblAssets WHERE AssetID = {id}")); // only Windows assets keep a domain
        Assert.Contains($"<span id=\"assetname\">{name}</span>", await browser.GetStringAsync(_site.Url($"asset.aspx?AssetID={id}")));
    }

    [Fact]
    public async Task Assets_list_offers_the_filter_values_of_the_assets_in_the_database()
    {
        using var browser = await fixture.Admin();
        var answer = await browser.GetAsync(_site.Url("Assets.aspx"));
        var page = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, page);
        Assert.Contains("<option value=\"-1\">Windows</option>", page);        // asset types
        Assert.Contains("<option value=\"CORP\">CORP</option>", page);         // domains
        Assert.Contains("<option value=\"Win 10\">Win 10</option>", page);     // operating systems in use
        Assert.Contains("navigationFrameTitle\">Asset actions", page);
        Assert.Contains("AssetActions.aspx?action=getallassets", page);        // where its rows come from
    }

    [Fact]
    public async Task Edit_page_lists_the_asset_and_user_relations_of_the_asset()
    {
        using var browser = await fixture.Admin();
        var page = await browser.GetStringAsync(_site.Url("editasset.aspx?AssetID=1"));
        Assert.Contains("href=\"/asset.aspx?assetid=3\">MAC-1</a>", page);             // its child asset
        Assert.Contains("value=\"USB cable\"", page);
        Assert.Contains("value=\"owner\" type=\"hidden\"", page);                       // its user relation
        Assert.Contains("rel=\"u||CORP||jdoe\" href=\"/user.aspx?username=jdoe&amp;userdomain=CORP\">John Doe</a>", page);
        Assert.Contains("data-icon=\"link.png\">Connected to</option>", page);        // the asset relation types to add
        var child = await browser.GetStringAsync(_site.Url("editasset.aspx?AssetID=3"));
        Assert.Contains("href=\"/asset.aspx?assetid=1\">", child);                      // seen from the child: its parent
    }

    [Fact]
    public async Task Relations_added_and_removed_in_the_edit_form_are_saved_with_the_asset()
    {
        using var browser = await fixture.Admin();
        var name = "REL-" + Guid.NewGuid().ToString("N")[..8];
        async Task Post(string url, Dictionary<string, string> fields)
        {
            fields["assetname"] = name; fields["assettype"] = "-1"; fields["state"] = "1";
            Assert.Equal(HttpStatusCode.Found, (await browser.PostAsync(_site.Url(url), new FormUrlEncodedContent(fields))).StatusCode);
        }
        // as the relations editor fills its hidden fields: 0 is this asset; n2 was added and deleted again before saving
        await Post("editasset.aspx?new=1", new()
        {
            ["newAssetRelations"] = "n0;0;3;1;2024-02-01;,n1;1;0;1;;,n2;0;1;1;;", ["commentsn0"] = "dock", ["removeAssetRelations"] = ",n2",
            ["newUserRelations"] = "n3;jdoe;CORP;2;;;1#n4;OU=Sales,DC=corp;;2;;;2", ["usercommentsn3"] = "desk",
        });
        var id = Convert.ToInt32(fixture.Scalar($"SELECT AssetID FROM tblAssets WHERE AssetName = '{name}'"));
        string Relations() => (string)fixture.Scalar(
            $"SELECT CONCAT((SELECT GROUP_CONCAT(CONCAT_WS(':', ParentAssetID, ChildAssetID, Type, Comments, DATE(StartDate)) ORDER BY RelationID) FROM tblAssetRelations WHERE {id} IN (ParentAssetID, ChildAssetID)), ' / ', " +
            $"(SELECT GROUP_CONCAT(CONCAT_WS(':', Username, Userdomain, OU, Comments) ORDER BY RelationID) FROM tblAssetUserRelations WHERE AssetID = {id}))")!;
        Assert.Equal($"{id}:3:1:dock:2024-02-01,1:{id}:1 / jdoe:CORP:desk,OU=Sales,DC=corp", Relations());

        var child = fixture.Scalar($"SELECT RelationID FROM tblAssetRelations WHERE ParentAssetID = {id}");
        var ou = fixture.Scalar($"SELECT RelationID FROM tblAssetUserRelations WHERE AssetID = {id} AND OU IS NOT NULL");
        await Post($"editasset.aspx?AssetID={id}", new() { ["removeAssetRelations"] = $",{child}", ["removeUserRelations"] = $",{ou}" });
        Assert.Equal($"1:{id}:1 / jdoe:CORP:desk", Relations());
    }

    [Theory]
    [InlineData("s1=ALPHA", "1", "\"WS-ALPHA\",\"Windows\",\"CORP\"")]
    [InlineData("s2=13", "1", "\"MAC-1\"")]
    [InlineData("s1=NO-SUCH-ASSET", "0", "\"AddedRows\":[]")]
    public async Task Assets_list_rows_are_the_assets_matching_its_filters(string filter, string total, string row)
    {
        using var browser = await fixture.Admin();
        var json = await browser.GetStringAsync(_site.Url("AssetActions.aspx?action=getallassets&page=1&top=50&order=asc&orderby=1&" + filter));
        Assert.StartsWith($"{{\"Error\":false,\"Emsg\":\"{total}\",", json);
        Assert.Contains(row, json);
    }

    [Fact]
    public async Task Quick_search_lists_the_matching_assets_with_the_match_in_bold()
    {
        using var browser = await fixture.Admin();
        var page = await browser.GetStringAsync(_site.Url("quicksearch.aspx?q=-"));
        Assert.Contains("WS<b>-</b>ALPHA", page);
        Assert.Contains("goto.aspx?s=1&amp;t=1&amp;l=WS-ALPHA", page);
        Assert.Contains("items found", page);
        Assert.DoesNotContain("NOMATCH", page);
    }

    [Theory]
    [InlineData("WS-AL", "/goto.aspx?s=1&t=1&l=WS-ALPHA")]  // one hit: straight to it
    [InlineData("zzz", null)]                               // none: the empty list
    public async Task Quick_search_with_one_hit_goes_to_it_and_with_none_shows_no_rows(string q, string? location)
    {
        using var browser = await fixture.Admin();
        var answer = await browser.GetAsync(_site.Url("quicksearch.aspx?q=" + q));
        if (location != null)
        {
            Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
            Assert.Equal(location, answer.Headers.Location!.OriginalString);
        }
        else
        {
            Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
            Assert.Matches("Results for search &quot;zzz&quot; -\\s+0\\s+items found", await answer.Content.ReadAsStringAsync());
        }
    }

    [Theory]
    [InlineData("assets.txt", "<span class=\"rred\">Only .csv files!</span>")]
    [InlineData("assets.csv", "class=\"assetImportResults\"></div>")]
    public async Task Asset_import_takes_only_csv_files(string fileName, string expected)
    {
        using var browser = await fixture.Admin();
        var form = await browser.GetStringAsync(_site.Url("AssetsImport.aspx"));
        var viewState = Regex.Match(form, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
        var fileField = Regex.Match(form, "name=\"([^\"]*FileImportAssets)\"").Groups[1].Value;
        using var content = new MultipartFormDataContent
        {
            { new StringContent(viewState), "__VIEWSTATE" },
            { new ByteArrayContent("name,ip\nPC1,10.0.0.1\n"u8.ToArray()), fileField, fileName },
        };
        var page = await (await browser.PostAsync(_site.Url("AssetsImport.aspx"), content)).Content.ReadAsStringAsync();
        Assert.Contains(expected, page);
    }
}
