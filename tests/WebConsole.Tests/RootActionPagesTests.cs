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

    [Fact]
    public async Task The_hardware_report_shows_each_assets_own_scanned_hardware_and_the_asset_tab_runs_it()
    {
        _site.Sql("INSERT INTO tblAssets (AssetID, AssetName, Assettype, Domain, Description, Memory) VALUES (21, 'hw-one', -1, 'LAB', 'Front desk', 16384), (22, 'hw-two', -1, 'WG', NULL, 8192);" +
                  "INSERT INTO tblAssetCustom (AssetID, Manufacturer, Model, Serialnumber) VALUES (21, 'Contoso', 'Desk 5', 'SN-21'), (22, 'Fabrikam', 'Mini 2', 'SN-22');" +
                  "INSERT INTO tblOperatingsystem (AssetID, Caption, ServicePackMajorVersion, WindowsDirectory, InstallDate) VALUES (21, 'Microsoft(R) Windows 10 Pro', 0, 'C:\\\\Windows', '2024-03-01 10:00'), (22, 'Windows 11 Pro', 0, 'C:\\\\Windows', NULL);" +
                  "INSERT INTO tblComputersystem (AssetID, Partofdomain, SystemType) VALUES (21, 1, 'x64-based PC'), (22, 0, 'x64-based PC');" +
                  "INSERT INTO tblProcessor (AssetID, DeviceID, Caption, Name, MaxClockSpeed) VALUES (21, 'CPU0', 'Intel64', 'Intel(R) Core(TM) i5', 3000), (21, 'CPU1', 'Intel64', 'Intel(R) Core(TM) i5', 3000);" +
                  "INSERT INTO tblPhysicalMemory (AssetID, DeviceLocator, Capacity, Speed) VALUES (21, 'DIMM0', 8589934592, 2666), (21, 'DIMM1', 8589934592, 2666);" +
                  "INSERT INTO tblPhysicalMemoryArray (AssetID, Location, MaxCapacity, MemoryDevices) VALUES (21, 3, 67108864, 4);" +
                  "INSERT INTO tblDiskdrives (AssetID, Caption, Description, DriveType, FileSystem, Size, Freespace) VALUES (21, 'C:', 'Local Fixed Disk', 3, 'NTFS', 256060514304, 107374182400), (21, 'D:', 'CD-ROM Disc', 5, NULL, NULL, NULL);" +
                  "INSERT INTO tblNetwork (AssetID, `Index`, Description, IPAddress, MACaddress, DHCPenabled) VALUES (21, 1, 'Intel Ethernet', '10.0.0.21', '00:11:22:33:44:55', 1), (21, 2, 'WAN Miniport', NULL, NULL, 0);" +
                  "INSERT INTO tblVideoController (AssetID, Caption, AdapterRAM) VALUES (21, 'Intel UHD 630', 1073741824)");
        using var browser = await Admin();
        string Text(string html) => System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(html, "<[^>]*>|&nbsp;", " "), "\\s+", " ");
        var one = Text(await browser.GetStringAsync(_site.Url("reportdet.aspx?AssetID=21")));
        Assert.Contains("Operating system: Microsoft Windows 10 Pro", one);
        Assert.Contains("Domain : LAB", one);
        Assert.Contains("Name: Intel Core i5 Nr of processors: 2", one);
        Assert.Contains("Memory: 1024 MB", one);   // the video card's memory
        Assert.Contains("Maximum capacity: 65536 MB Nr of slots: 4 Slots used: 2", one);
        Assert.Contains("C: Local Fixed Disk NTFS 102400 MB 244198 MB", one);
        Assert.DoesNotContain("CD-ROM", one);
        Assert.Contains("Intel Ethernet 10.0.0.21 00:11:22:33:44:55 Yes", one);
        Assert.DoesNotContain("WAN Miniport", one);
        var two = Text(await browser.GetStringAsync(_site.Url("reportdet.aspx?AssetID=22")));
        Assert.Contains("Operating system: Windows 11 Pro", two);   // each asset's own rows only
        Assert.Contains("Workgroup : WG", two);
        Assert.DoesNotContain("Processor", two);
        Assert.DoesNotContain("Install date", two);
        Assert.Contains("Slots used: 0", two);

        var tab = await browser.GetStringAsync(_site.Url("comprep.aspx?assetid=21"));
        Assert.Contains("reportdet.aspx?AssetID=21&amp;print=1", tab);
        Assert.Contains("Intel Ethernet", tab);
        var print = await browser.GetStringAsync(_site.Url("reportdet.aspx?AssetID=21&print=1"));
        Assert.Contains("<span class=\"bigt\" >hw-one</span>", print);
        Assert.EndsWith("</html>\r\n", print);
    }

    [Fact]
    public async Task The_licence_calculator_is_exported_as_csv_and_other_calculators_are_refused()
    {
        _site.Sql("INSERT INTO tblSoftwareUni (SoftID, softwareName, SoftwarePublisher) VALUES (901, 'WR1 Zip', 'Igor');" +
                  "INSERT INTO tblSoftware (AssetID, softID, softwareVersion) VALUES (1, 901, '23.01'), (2, 901, '22.00');" +
                  "INSERT INTO tblLicenses (LicenseidID, softwareName, Priceperlicense) VALUES (901, 'WR1 Zip', 12.50);" +
                  "INSERT INTO tblLicensesSub (LicenseidID, softwareName, softwareVersion) VALUES (901, 'WR1 Zip', '');" +
                  "INSERT INTO tblLicensesSubOrders (LicenseidID, Orderdate, Nrlicenses) VALUES (901, '2026-12-01', 1)");
        using var browser = await Admin();
        var answer = await browser.GetAsync(_site.Url("exportlicenses.aspx?type=software"));
        Assert.Equal("text/csv", answer.Content.Headers.ContentType!.MediaType);
        Assert.Contains("filename=\"softwarelicenses.csv\"", answer.Content.Headers.ContentDisposition!.ToString());
        var csv = (await answer.Content.ReadAsStringAsync()).Split('\n').Select(line => line.TrimEnd('\r')).ToArray();
        Assert.StartsWith("licenseidid,license,licensetypename,number in use,nrlicenses,Priceperlicense,missing,price", csv[0]);
        Assert.Contains(csv, line => line.StartsWith("901,WR1 Zip,") && line.Contains(",2,1,12.50,1,12.50,"));
        Assert.Equal(HttpStatusCode.NotFound, (await browser.GetAsync(_site.Url("exportlicenses.aspx?type=other"))).StatusCode);
    }

    /// <summary>Posts an upload dialog's form as its iframe does (multipart, with the page's view state).</summary>
    private async Task<string> Upload(HttpClient browser, string url, string field, string? fileName, byte[] content, params (string, string)[] fields)
    {
        var form = await browser.GetStringAsync(_site.Url(url));
        var post = new MultipartFormDataContent { { new StringContent(System.Text.RegularExpressions.Regex.Match(form, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value), "__VIEWSTATE" } };
        if (fileName != null) post.Add(new ByteArrayContent(content), field, fileName);
        foreach (var (name, value) in fields) post.Add(new StringContent(value), name);
        return await (await browser.PostAsync(_site.Url(url), post)).Content.ReadAsStringAsync();
    }

    [Fact]
    public async Task Documents_are_uploaded_to_two_assets_handed_out_and_deleted_and_an_upload_without_a_file_is_refused()
    {
        using var browser = await Admin();
        var first = await Upload(browser, "AssetActions.aspx?action=addDoc&assetId=1", "fileup", "lease.txt", "lease terms"u8.ToArray(), ("txtdocname", "Lease contract"), ("btnOK", "Upload"));
        var row = System.Text.RegularExpressions.Regex.Match(first, "parent\\.closeIframe\\(\\[1,\"Lease contract\",\"([^\"]+\\.txt)\",\"Unauthenticated\",\"[^\"]+\"\\]\\)");
        Assert.True(row.Success, first);
        var second = await Upload(browser, "AssetActions.aspx?action=addDoc&assetId=2", "fileup", "manual.pdf", "%PDF-1.4"u8.ToArray(), ("txtdocname", ""), ("btnOK", "Upload"));
        Assert.Contains("[2,\"manual.pdf\",", second);   // no display name: the file's
        Assert.Contains("parent.closeIframe(\"error: no file selected\")", await Upload(browser, "AssetActions.aspx?action=addDoc&assetId=1", "fileup", null, [], ("txtdocname", "x")));

        var guid = row.Groups[1].Value;
        var doc = await browser.GetAsync(_site.Url($"AssetActions.aspx?action=getDoc&assetId=1&docId={guid}"));
        Assert.Equal("lease terms", await doc.Content.ReadAsStringAsync());
        // the stored file itself is not served (IIS hides App_Data)
        Assert.Equal(HttpStatusCode.NotFound, (await browser.GetAsync(_site.Url($"App_Data/AssetDocs/{guid}"))).StatusCode);
        Assert.Contains("Lease contract.txt", doc.Content.Headers.ContentDisposition!.ToString());
        Assert.Contains($"docId={guid}\">Lease contract</a>", await browser.GetStringAsync(_site.Url("AssetDocs.aspx?AssetID=1")));
        var wrongAsset = await browser.GetAsync(_site.Url($"AssetActions.aspx?action=getDoc&assetId=2&docId={guid}"));
        Assert.Equal(HttpStatusCode.Found, wrongAsset.StatusCode);
        Assert.EndsWith("AssetDocs.aspx?AssetID=2&error=true", wrongAsset.Headers.Location!.ToString());

        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Post(browser, _site.Url($"AssetActions.aspx?action=delDoc&assetId=1&docId={guid}")));
        Assert.Equal("{\"Error\":true,\"Emsg\":\"Document not found\"}", await Post(browser, _site.Url($"AssetActions.aspx?action=delDoc&assetId=1&docId={guid}")));
        Assert.Equal(0L, Scalar($"SELECT COUNT(*) FROM tblAssetDocs WHERE Docguid = '{guid}'"));
        Assert.False(File.Exists(Path.Combine(_site.Root, "Website", "App_Data", "AssetDocs", guid)));
    }

    [Fact]
    public async Task An_uploaded_picture_becomes_the_assets_picture_when_the_edit_form_is_saved_and_delimg_removes_it()
    {
        _site.Sql("INSERT INTO tblAssets (AssetID, AssetName, Assettype) VALUES (20, 'pic-asset', 1); INSERT INTO tblAssetCustom (AssetID) VALUES (20)");
        using var browser = await Admin();
        Assert.Contains("parent.closeIframe(\"ok\")", await Upload(browser, "AssetActions.aspx?action=imgupload&assetid=20", "FileText", "pic.bmp", Bitmap(40, 30), ("btnOKimg", "Upload")));
        Assert.Contains("parent.closeIframe(\"Error: during uploading script\")", await Upload(browser, "AssetActions.aspx?action=imgupload&assetid=20", "FileText", "fake.png", "not a picture"u8.ToArray()));
        Assert.Contains("parent.closeIframe(\"error: no file selected\")", await Upload(browser, "AssetActions.aspx?action=imgupload&assetid=20", "FileText", null, []));
        Assert.Equal("image/jpeg", (await browser.GetAsync(_site.Url("Thumbnail.aspx?assetid=20&temp=1"))).Content.Headers.ContentType!.MediaType);

        var pictures = Path.Combine(_site.Root, "Website", "assetpictures");
        async Task Save(string delimg) => Assert.Equal(HttpStatusCode.Found, (await browser.PostAsync(_site.Url("editasset.aspx?AssetID=20"), new FormUrlEncodedContent(
            new Dictionary<string, string> { ["assetname"] = "pic-asset", ["assettype"] = "1", ["state"] = "1", ["tempid"] = "20", ["delimg"] = delimg }))).StatusCode);
        await Save("0");
        Assert.True(File.Exists(Path.Combine(pictures, "20.jpg")));
        Assert.False(File.Exists(Path.Combine(pictures, "20(temp).jpg")));
        await Save("1");
        Assert.False(File.Exists(Path.Combine(pictures, "20.jpg")));
    }

    [Fact]
    public async Task QR_codes_of_two_assets_come_as_a_pdf_label_sheet_and_as_jpgs_pointing_at_their_pages()
    {
        using var browser = await Admin();
        Assert.Equal(HttpStatusCode.BadRequest, (await browser.GetAsync(_site.Url("QRCodes.aspx?type=1&document=5x3"))).StatusCode);   // no dialog answered yet
        Assert.Equal("{\"Error\":true,\"Emsg\":\"No assets selected\"}", await Post(browser, _site.Url("AssetActions.aspx?action=qrcodes"), ("AssetIDS", "[]"), ("hostname", "http://console.lab/")));
        Assert.Equal("[\"2\",\"2\",\"5x3\",\"1f3f9f\",\"1\",\"1\",\"0\",\"0\"]", await Post(browser, _site.Url("AssetActions.aspx?action=qrcodes"),
            ("AssetIDS", "[\"1\",\"2\"]"), ("hostname", "http://console.lab"), ("typeselect", "2"), ("papertype", "1"), ("orientation", "2"), ("ToAppend", "5x3"),
            ("url", "on"), ("color", "1f3f9f")));
        var pdf = await browser.GetAsync(_site.Url("QRCodes.aspx?type=2&orientation=2&document=5x3&color=1f3f9f&papertype=1&url=1&textalign=0&titleposition=0"));
        Assert.Equal("application/pdf", pdf.Content.Headers.ContentType!.MediaType);
        var bytes = await pdf.Content.ReadAsByteArrayAsync();
        Assert.Equal("%PDF-", System.Text.Encoding.ASCII.GetString(bytes, 0, 5));
        var content = System.Text.RegularExpressions.Regex.Matches(System.Text.Encoding.Latin1.GetString(bytes), "stream\r?\n").Select(m =>
        {
            using var z = new System.IO.Compression.DeflateStream(new MemoryStream(bytes, m.Index + m.Length + 2, bytes.Length - m.Index - m.Length - 2), System.IO.Compression.CompressionMode.Decompress);
            var text = new MemoryStream();
            try { z.CopyTo(text); } catch (InvalidDataException) { }
            return System.Text.Encoding.Latin1.GetString(text.ToArray());
        }).First(s => s.Contains(" re"));
        Assert.Contains("0.122 0.247 0.624 rg", content);   // the codes' colour
        Assert.Contains("(http://console.lab/asset.aspx?AssetID=1) Tj", content);
        Assert.Contains("(pc-two) Tj", content);
        Assert.Equal(HttpStatusCode.BadRequest, (await browser.GetAsync(_site.Url("QRCodes.aspx?type=2&document=wide"))).StatusCode);

        Assert.Equal("[\"3\",\"000000\",\"4\",\"1\"]", await Post(browser, _site.Url("AssetActions.aspx?action=qrcodesingle"),
            ("AssetIDS", "{\"1\":\"pc-one\",\"2\":\"pc-two\"}"), ("hostname", "http://console.lab/"), ("typeselect", "3"), ("sizeselect", "4"), ("showname", "on"), ("color", "000000")));
        var zip = await browser.GetAsync(_site.Url("QRCodes.aspx?single=1&type=3&color=000000&size=4&showname=1"));
        Assert.Equal("application/zip", zip.Content.Headers.ContentType!.MediaType);
        using var archive = new System.IO.Compression.ZipArchive(await zip.Content.ReadAsStreamAsync());
        Assert.Equal(new[] { "1.jpg", "2.jpg" }, archive.Entries.Select(e => e.Name).Order());   // no serial numbers: the asset ids
        using var jpg = new MemoryStream();
        archive.Entries[0].Open().CopyTo(jpg);
        var jpeg = jpg.ToArray();
        var frame = Enumerable.Range(0, jpeg.Length - 9).First(i => jpeg[i] == 0xFF && jpeg[i + 1] == 0xC0);
        Assert.Equal((149, 169), (jpeg[frame + 7] << 8 | jpeg[frame + 8], jpeg[frame + 5] << 8 | jpeg[frame + 6]));   // (4 - 2) × 37 + 75 wide, the name under it
    }
}
