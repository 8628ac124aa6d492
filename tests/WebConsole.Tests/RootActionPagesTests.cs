using System.Net;
using MySqlConnector;

namespace WebConsole.Tests;

public class RootActionPagesFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr1", true,
        "INSERT INTO tblAssets (AssetID, AssetName, Assettype, IPAddress, Domain) VALUES (1, 'pc-one', -1, '10.0.0.1', 'LAB'), (2, 'pc-two', -1, '10.0.0.2', 'LAB');" +
        "INSERT INTO tblAssetCustom (AssetID) VALUES (1), (2);" +
        "INSERT INTO tblAssetGroups (AssetGroup, Builtin) VALUES ('Servers', 0), ('Desks', 0), ('All assets', 1);" +
        "INSERT INTO tblADusers (Username, Userdomain, Displayname, Enabled) VALUES ('ann', 'LAB', NULL, 1), ('bob', 'CORP', NULL, 1), ('carl', 'LAB', 'Carl Sand', 0);" +
        "INSERT INTO tblAssets (AssetID, AssetName, Assettype) VALUES (10, 'Office', 66), (11, 'Lab room', 66);");
    public void Dispose() => Site.Dispose();
}

/// <summary>Issue WR-1: the asset actions' dialogs and their saves, and the root pages (search suggestions, configuration
/// menu, scan status, licence pages, report insert, thumbnails), through the running console signed in as the built-in admin.</summary>
public class RootActionPagesTests(RootActionPagesFixture fixture) : IClassFixture<RootActionPagesFixture>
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
        return await answer.Content.ReadAsStringAsync();
    }

    private object? Scalar(string sql)
    {
        using var conn = new MySqlConnection($"Server=127.0.0.1;Port=3306;Database={_site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        using var cmd = new MySqlCommand(sql, conn);
        return cmd.ExecuteScalar();
    }

    [Fact]
    public async Task Comments_are_added_to_two_assets_edited_and_deleted_and_an_empty_one_is_refused()
    {
        using var browser = await Admin();
        Assert.Contains("name=\"txtcomment\"", await browser.GetStringAsync(_site.Url("AssetActions.aspx?action=addcomment&assetId=1")));

        var first = System.Text.Json.JsonDocument.Parse(await Post(browser, _site.Url("AssetActions.aspx?action=addcomment&assetId=1"), ("txtcomment", "New disk"))).RootElement;
        Assert.False(first.GetProperty("Error").GetBoolean());
        var id = first.GetProperty("ReturnValues").GetProperty("id").GetString();
        var second = await Post(browser, _site.Url("AssetActions.aspx?action=addcomment&assetId=2"), ("txtcomment", "Moved <b>upstairs</b>"));
        Assert.Contains("\"comment\":\"Moved &lt;b&gt;upstairs&lt;/b&gt;\"", second);  // the tab puts it in its row as HTML
        Assert.Equal(2L, Scalar("SELECT COUNT(DISTINCT AssetID) FROM tblAssetComments"));

        Assert.Contains(">New disk</textarea>", await browser.GetStringAsync(_site.Url($"AssetActions.aspx?action=editcomment&commentId={id}")));
        Assert.Contains("\"comment\":\"Disk replaced\"", await Post(browser, _site.Url($"AssetActions.aspx?action=editcomment&commentId={id}"), ("txtcomment", "Disk replaced")));
        Assert.Equal("Disk replaced", Scalar($"SELECT Comment FROM tblAssetComments WHERE CommentID = {id}"));
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Post(browser, _site.Url($"AssetActions.aspx?action=delcomment&commentId={id}")));
        Assert.Equal(0L, Scalar($"SELECT COUNT(*) FROM tblAssetComments WHERE CommentID = {id}"));

        Assert.Equal("{\"Error\":true,\"Emsg\":\"Comment not filled in\"}", await Post(browser, _site.Url("AssetActions.aspx?action=addcomment&assetId=1"), ("txtcomment", "  ")));
        Assert.Equal("{\"Error\":true,\"Emsg\":\"Asset not found\"}", await Post(browser, _site.Url("AssetActions.aspx?action=addcomment&assetId=99"), ("txtcomment", "x")));
        Assert.Equal("{\"Error\":true,\"Emsg\":\"Comment not found\"}", await Post(browser, _site.Url("AssetActions.aspx?action=editcomment&commentId=999"), ("txtcomment", "x")));
    }

    [Fact]
    public async Task Two_assets_join_two_groups_and_the_dialog_offers_only_static_groups()
    {
        using var browser = await Admin();
        var dialog = await browser.GetStringAsync(_site.Url("AssetActions.aspx?action=addtogroup"));
        Assert.Contains("title=\"Servers\">Servers", dialog);
        Assert.DoesNotContain(">All assets", dialog);   // built in

        var groups = await Post(browser, _site.Url("AssetActions.aspx?action=addtogroup"), ("AddToGroupSelect", "1"), ("AddToGroupSelect", "2"), ("AssetIDS", "{\"1\":\"pc-one\",\"2\":\"pc-two\"}"));
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", groups);
        Assert.Equal(4L, Scalar("SELECT COUNT(*) FROM tblAssetGroupLink WHERE AssetGroupID IN (1, 2) AND AssetID IN (1, 2)"));

        Assert.Equal("{\"Error\":true,\"Emsg\":\"No asset group selected\"}", await Post(browser, _site.Url("AssetActions.aspx?action=addtogroup"), ("AssetIDS", "[1]")));
        Assert.Equal("{\"Error\":true,\"Emsg\":\"No assets selected\"}", await Post(browser, _site.Url("AssetActions.aspx?action=addtogroup"), ("AddToGroupSelect", "1")));
        Assert.Equal("{\"Error\":true,\"Emsg\":\"Asset group not found\"}", await Post(browser, _site.Url("AssetActions.aspx?action=addtogroup"), ("AddToGroupSelect", "3"), ("AssetIDS", "[1]")));
    }

    [Fact]
    public async Task Two_assets_are_put_on_a_location_once_each_and_taken_off_again()
    {
        using var browser = await Admin();
        Assert.Contains("<option value=\"10\">Office</option>", await browser.GetStringAsync(_site.Url("AssetActions.aspx?action=addtolocation&assetid=1")));
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Post(browser, _site.Url("AssetActions.aspx?action=addtolocation&assetid=1"), ("locationSelect", "10")));
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Post(browser, _site.Url("AssetActions.aspx?action=addtolocation&assetid=2"), ("locationSelect", "11")));
        Assert.Equal("10/11", Scalar("SELECT GROUP_CONCAT(LocationAssetId ORDER BY AssetID SEPARATOR '/') FROM tblAssets WHERE AssetID IN (1, 2)"));

        Assert.Contains("already been added to a location", await browser.GetStringAsync(_site.Url("AssetActions.aspx?action=addtolocation&assetid=1")));
        Assert.Equal("{\"Error\":true,\"Emsg\":\"This asset has already been added to a location.\"}",
            await Post(browser, _site.Url("AssetActions.aspx?action=addtolocation&assetid=1"), ("locationSelect", "11")));
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Post(browser, _site.Url("AssetActions.aspx?action=removelocation&assetid=1")));
        Assert.Equal("{\"Error\":true,\"Emsg\":\"Location not found\"}", await Post(browser, _site.Url("AssetActions.aspx?action=addtolocation&assetid=1"), ("locationSelect", "2")));
        Assert.Null(Scalar("SELECT LocationAssetId FROM tblAssets WHERE AssetID = 1") as int?);
    }

    [Fact]
    public async Task Relations_are_added_to_two_assets_for_an_asset_a_user_and_the_top_console_user()
    {
        _site.Sql("INSERT IGNORE INTO tsysAssetRelationTypes (RelationTypeID, Name, IsUserRelation) VALUES (901, 'Used by', 1);" +
                  "INSERT INTO tblCPlogoninfo (AssetID, Domain, Username, logontime) VALUES (1, 'LAB', 'ann', NOW()), (1, 'LAB', 'carl', NOW()), (1, 'LAB', 'carl', NOW())");
        using var browser = await Admin();
        Assert.Contains(">Used by</option>", await browser.GetStringAsync(_site.Url("AssetActions.aspx?action=addrelation")));
        (string, string)[] Form(string to, string data, string kind = "", string start = "2026-01-02", string end = "") =>
            new[] { ("typeSelect", "901"), ("startdate", start), ("enddate", end), ("assetOrUser", to), ("assetOrUserData", data), ("assetUserRelationType", kind),
                    ("comments", "desk"), ("AssetIDS", "[1,2]") };

        Assert.Equal("ok", await Post(browser, _site.Url("AssetActions.aspx?action=addrelation"), Form("1", "10")));
        Assert.Equal(2L, Scalar("SELECT COUNT(*) FROM tblAssetRelations WHERE ParentAssetID = 10 AND ChildAssetID IN (1, 2) AND Type = 901 AND StartDate = '2026-01-02'"));
        Assert.Equal("ok", await Post(browser, _site.Url("AssetActions.aspx?action=addrelation"), Form("2", "bob|||CORP", "1")));
        Assert.Equal(2L, Scalar("SELECT COUNT(*) FROM tblAssetUserRelations WHERE Username = 'bob' AND Userdomain = 'CORP' AND Comments = 'desk'"));
        Assert.Equal("ok", await Post(browser, _site.Url("AssetActions.aspx?action=addrelation"), Form("-1", "-1|||-1")));
        Assert.Equal("1:carl", Scalar("SELECT GROUP_CONCAT(CONCAT(AssetID, ':', Username)) FROM tblAssetUserRelations WHERE Username <> 'bob'"));  // asset 2 has no logons

        Assert.Equal("Invalid start date", await Post(browser, _site.Url("AssetActions.aspx?action=addrelation"), Form("1", "10", start: "02/01/2026")));
        Assert.Equal("The end date lies before the start date", await Post(browser, _site.Url("AssetActions.aspx?action=addrelation"), Form("1", "10", end: "2025-12-31")));
        Assert.Equal("Asset not found", await Post(browser, _site.Url("AssetActions.aspx?action=addrelation"), Form("1", "999")));
        Assert.Equal("Nothing selected", await Post(browser, _site.Url("AssetActions.aspx?action=addrelation"), Form("", "")));
    }

    [Fact]
    public async Task Mass_edit_sets_named_custom_fields_on_two_assets()
    {
        _site.Sql("UPDATE tsysAssetCustomNames SET Displayname = 'Room' WHERE ID = 1; UPDATE tsysAssetCustomNames SET Displayname = 'Owner', Type = 4, CValues = 'IT,Sales' WHERE ID = 2");
        using var browser = await Admin();
        var dialog = await browser.GetStringAsync(_site.Url("AssetActions.aspx?action=assetfieldschange"));
        Assert.Contains("value=\"Custom2\">Owner</option>", dialog);
        Assert.Contains("fieldValues['Custom2'] = 'IT,Sales'", dialog);

        Assert.Equal("{\"Error\":false,\"Emsg\":\"\",\"AddedRows\":[[\"Custom1\",\"R12\"],[\"Custom2\",\"Sales\"]]}",
            await Post(browser, _site.Url("AssetActions.aspx?action=testfieldschange"), ("xxCustom1", "R12"), ("xxCustom2", "Sales"), ("assets", "[1,2]")));
        Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM tblAssetCustom WHERE Custom1 = 'R12'"));   // only checked
        await Post(browser, _site.Url("AssetActions.aspx?action=assetfieldschange"), ("xxCustom1", "R12"), ("xxCustom2", "Sales"), ("AssetIDS", "{\"1\":\"pc-one\",\"2\":\"pc-two\"}"));
        Assert.Equal(2L, Scalar("SELECT COUNT(*) FROM tblAssetCustom WHERE Custom1 = 'R12' AND Custom2 = 'Sales' AND AssetID IN (1, 2)"));

        Assert.Equal("{\"Error\":true,\"Emsg\":\"No field selected\"}", await Post(browser, _site.Url("AssetActions.aspx?action=assetfieldschange"), ("xxCustom9", "x"), ("AssetIDS", "[1]")));
        Assert.Equal("{\"Error\":true,\"Emsg\":\"No assets selected\"}", await Post(browser, _site.Url("AssetActions.aspx?action=assetfieldschange"), ("xxCustom1", "x")));
    }

    [Fact]
    public async Task The_asset_picker_lists_filters_sorts_and_pages_the_assets()
    {
        using var browser = await Admin();
        var all = System.Text.Json.JsonDocument.Parse(await Post(browser, _site.Url("AssetActions.aspx"), ("action", "getassets"), ("top", "2"), ("page", "1"), ("orderby", "2"), ("dir", "desc"))).RootElement;
        Assert.Equal("4", all.GetProperty("Emsg").GetString());
        Assert.Equal(new[] { "pc-two", "pc-one" }, all.GetProperty("AddedRows").EnumerateArray().Select(r => r[2].GetString()));
        var locations = await Post(browser, _site.Url("AssetActions.aspx"), ("action", "getassets"), ("typeexclusion", "-1"), ("s0", "o"));
        Assert.StartsWith("{\"Error\":false,\"Emsg\":\"2\",\"AddedRows\":[[\"11\",", locations);   // Lab room, Office: not the Windows assets
    }

    [Fact]
    public async Task The_user_picker_lists_a_domains_users_by_typed_text_and_marks_disabled_ones()
    {
        using var browser = await Admin();
        Assert.Equal("[\"2\",[\"ann\",\"ann\",\"LAB\",\"\",\"True\"],[\"carl\",\"Carl Sand\",\"LAB\",\"\",\"False\"]]",
            await Post(browser, _site.Url("AssetActions.aspx"), ("action", "showusers"), ("dom", "LAB"), ("username", ""), ("page", "1"), ("display", "250")));
        Assert.Equal("[\"2\",[\"carl\",\"Carl Sand\",\"LAB\",\"\",\"False\"]]",
            await Post(browser, _site.Url("AssetActions.aspx"), ("action", "showusers"), ("dom", "LAB"), ("username", ""), ("page", "2"), ("display", "1")));
        Assert.StartsWith("[\"1\",[\"carl\"", await Post(browser, _site.Url("AssetActions.aspx"), ("action", "showusers"), ("dom", "LAB"), ("username", "sand")));

        _site.Sql("UPDATE tblADusers SET OU = 'OU=Sales,DC=lab' WHERE Username = 'ann'; UPDATE tblADusers SET OU = 'OU=IT,DC=lab' WHERE Username = 'carl';" +
                  "INSERT INTO tblADObjects (ADObjectID, Name, Domain) VALUES (501, 'Admins', 'LAB'), (502, 'Printers', 'LAB'), (503, 'Admins', 'CORP');" +
                  "INSERT INTO tblADGroups (ADObjectID) VALUES (501), (502), (503);" +
                  "INSERT INTO tblAzureAdUser (Id, DisplayName, UserPrincipalName) VALUES (UUID(), 'Dora Vale', 'dora@lab.example'), (UUID(), 'Eli Ross', 'eli@lab.example')");
        Assert.Equal("[\"2\",\"OU=IT,DC=lab\",\"OU=Sales,DC=lab\"]", await Post(browser, _site.Url("AssetActions.aspx"), ("action", "getous"), ("userdomain", "LAB"), ("username", "")));
        Assert.Equal("[\"2\",[\"501\",\"Admins\"],[\"502\",\"Printers\"]]", await Post(browser, _site.Url("AssetActions.aspx"), ("action", "getadgroups"), ("userdomain", "LAB"), ("ou", "")));
        Assert.Equal("{\"Count\":1,\"AzureAdUsers\":[{\"DisplayName\":\"Eli Ross\",\"UserPrincipalName\":\"eli@lab.example\"}]}",
            await Post(browser, _site.Url("AssetActions.aspx"), ("action", "getazureadusers"), ("upn", "eli")));
    }

    [Theory]
    [InlineData("selectuser&relations=1", "class=\"selectedtab\" id=\"userstab\"")]      // the picker's tabs, AD users chosen
    [InlineData("selectuser", "<option value=\"CORP\">CORP</option>")]                     // the scanned users' domains
    [InlineData("labeldocs&current=5x3&orientation=2", "<option value=\"8x2\">8x2</option>")]
    [InlineData("qrcodes", "id=\"hostname\"")]
    [InlineData("assetfieldschange", "No field selected...")]
    [InlineData("addrelation", "frmAddRelation")]
    [InlineData("addtolocation&assetid=1", "id=\"locationSelect\"")]
    [InlineData("masseditinfo", "Do not show this in the future.")]
    public async Task The_asset_actions_dialogs_are_written(string action, string part)
    {
        using var browser = await Admin();
        var answer = await browser.GetAsync(_site.Url("AssetActions.aspx?action=" + action));
        var body = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, body);
        Assert.Contains(part, body);
    }

    [Fact]
    public async Task Root_pages_suggest_assets_show_the_menu_and_the_scan_state()
    {
        using var browser = await Admin();
        var xml = await browser.GetStringAsync(_site.Url("autosuggest.aspx?q=pc-t"));
        Assert.Contains("<rs t=\"1\" i=\"windows16.png\" s=\"2\" l=\"10.0.0.2 - LAB - Windows\" e=\"\">pc-two</rs>", xml);
        Assert.DoesNotContain("pc-one", xml);

        var menu = await browser.GetStringAsync(_site.Url("hardwareconfigmenu.aspx?assetid=1&win=1&maindet=windows"));
        Assert.Contains("class=\"selected\">Windows</a>", menu);
        Assert.DoesNotContain("SccmConfig.aspx", menu);
        _site.Sql("INSERT INTO tblSccmAsset (AssetID) VALUES (1)");
        Assert.Contains("SccmConfig.aspx", await browser.GetStringAsync(_site.Url("hardwareconfigmenu.aspx?assetid=1&win=1")));

        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Post(browser, _site.Url("AssetActions.aspx?action=rescans"), ("AssetIDS", "{\"2\":\"pc-two\",\"1\":\"pc-one\"}")));
        Assert.Contains("Queued: 2", await browser.GetStringAsync(_site.Url("scanstatus.aspx?AssetID=1")));   // queued second
        Assert.Equal("{\"Error\":true,\"Emsg\":\"No assets selected\"}", await Post(browser, _site.Url("AssetActions.aspx?action=wol"), ("AssetIDS", "{}")));
        await Post(browser, _site.Url("AssetActions.aspx?action=wol"), ("AssetIDS", "[1]"));
        Assert.Equal("2:1,1:1,1:5", Scalar("SELECT GROUP_CONCAT(CONCAT(ScanTarget, ':', Type) ORDER BY ScanQueueID) FROM tsysscanqueue"));
        _site.Sql("DELETE FROM tsysscanqueue");
        Assert.Contains("images/idle.png", await browser.GetStringAsync(_site.Url("scanstatus.aspx?AssetID=1")));

        _site.Sql("INSERT IGNORE INTO TsysWaittime (CFGCode, CFGname, Waitdays) VALUES (101, 'WR1disk', 3)");
        Assert.Contains("WR1disk", await browser.GetStringAsync(_site.Url("scannedpc.aspx?AssetID=1")));
        Assert.Contains("OK", await browser.GetStringAsync(_site.Url("Compilecheck.aspx")));
        Assert.Equal(HttpStatusCode.BadRequest, (await browser.GetAsync(_site.Url("api.aspx"))).StatusCode);
    }

    /// <summary>A 24-bit BMP of the given size.</summary>
    private static byte[] Bitmap(int width, int height)
    {
        var row = (width * 3 + 3) / 4 * 4;
        var bmp = new byte[54 + row * height];
        void Int(int at, int value) => BitConverter.GetBytes(value).CopyTo(bmp, at);
        bmp[0] = (byte)'B'; bmp[1] = (byte)'M'; Int(2, bmp.Length); Int(10, 54); Int(14, 40); Int(18, width); Int(22, height);
        bmp[26] = 1; bmp[28] = 24; Int(34, row * height);
        return bmp;
    }

    [Fact]
    public async Task The_uptime_calendar_lays_the_power_events_over_the_week_and_the_month()
    {
        // last week's Monday: on 08:00, off 17:00; Tuesday: on 09:00, unexpected shutdown 11:00
        var monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7) - 7).ToString("yyyy-MM-dd");
        _site.Sql($"INSERT INTO tblUptime (AssetId, EventTime, EventType) VALUES (1, '{monday} 08:00', 1), (1, '{monday} 17:00', 2), " +
                  $"(1, DATE_ADD('{monday} 09:00', INTERVAL 1 DAY), 1), (1, DATE_ADD('{monday} 11:00', INTERVAL 1 DAY), 5)");
        using var browser = await Admin();
        var week = await browser.GetStringAsync(_site.Url("AssetUptime.aspx?AssetID=1&action=week&weeksback=1&minpix=2&height=23&lastSeen=x"));
        Assert.Contains("data-stat=\"-1\" data-date1=\"?\" data-date2=\"08:00\"", week);   // nothing known before the first event
        Assert.Contains("data-stat=\"1\" data-date1=\"08:00\" data-date2=\"17:00\"", week);
        Assert.Contains("data-stat=\"2\" data-date1=\"17:00\" data-date2=\"09:00\"", week);
        Assert.Contains("data-stat=\"5\" data-date1=\"11:00\" data-date2=\"?\"", week);
        Assert.DoesNotContain("data-stat", await browser.GetStringAsync(_site.Url("AssetUptime.aspx?AssetID=2&action=week&weeksback=1&minpix=2&height=23&lastSeen=x")));

        var month = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7) - 7);   // the Monday's month
        Assert.Contains("data-stat=\"1\" data-date1=\"08:00\"", await browser.GetStringAsync(_site.Url(
            $"AssetUptime.aspx?AssetID=1&action=month&month={month.Month}&year={DateTime.Today.Year - month.Year}&minpix=2&height=23&lastSeen=x")));
    }

    [Fact]
    public async Task The_licence_pages_keep_the_licence_check()
    {
        using var browser = await Admin();
        // no licence key: the edition is not set, so any feature asking for an edition is refused
        Assert.Contains("This feature is NOT available in the NotSet version", await browser.GetStringAsync(_site.Url("IncLicense.aspx?req=1")));
        Assert.Equal("{\"Error\":true,\"Emsg\":\"NoKey\",\"ReturnValues\":{\"Edition\":\"NotSet\",\"Assets\":0,\"Validto\":\"\"}}",
            await browser.GetStringAsync(_site.Url("licenseActions.aspx")));
        using var stranger = _site.Browser();
        var answer = await stranger.GetAsync(_site.Url("licenseActions.aspx"));
        Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
        Assert.Contains("login.aspx", answer.Headers.Location!.ToString());
    }

    [Fact]
    public async Task A_report_is_inserted_with_its_export_links_and_an_asset_picture_is_scaled()
    {
        using var browser = await Admin();
        var report = await browser.GetStringAsync(_site.Url("ReportInsert.aspx?det=all&title=Everything"));
        Assert.Contains("export.aspx?export=xls&amp;det=all&title=Everything", report);

        Assert.Equal(HttpStatusCode.NotFound, (await browser.GetAsync(_site.Url("Thumbnail.aspx?assetid=2"))).StatusCode);
        var pictures = Path.Combine(_site.Root, "Website", "assetpictures");
        Directory.CreateDirectory(pictures);
        File.WriteAllBytes(Path.Combine(pictures, "2.jpg"), Bitmap(400, 200));   // the picture reader takes any image format
        var thumb = await browser.GetAsync(_site.Url("Thumbnail.aspx?assetid=2&size=100"));
        Assert.Equal("image/jpeg", thumb.Content.Headers.ContentType!.MediaType);
        var jpeg = await thumb.Content.ReadAsByteArrayAsync();
        var frame = Enumerable.Range(0, jpeg.Length - 9).First(i => jpeg[i] == 0xFF && jpeg[i + 1] == 0xC0);   // start of frame: height, width
        Assert.Equal((100, 50), (jpeg[frame + 7] << 8 | jpeg[frame + 8], jpeg[frame + 5] << 8 | jpeg[frame + 6]));
    }
}
