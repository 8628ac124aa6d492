using System.Net;

namespace WebConsole.Tests;

public class SoftwarePagesFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_w17", true);
    public void Dispose() => Site.Dispose();
}

/// <summary>The software pages (W17) on the software master: the anti-virus list and its actions, the software licence list.</summary>
public class SoftwarePagesTests(SoftwarePagesFixture fixture) : IClassFixture<SoftwarePagesFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    private async Task<HttpClient> Admin()
    {
        var browser = _site.Browser();
        var login = await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser");
        Assert.Equal(HttpStatusCode.Found, login.StatusCode);
        return browser;
    }

    private static async Task<string> Read(HttpResponseMessage answer)
    {
        var text = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, text);
        return text;
    }

    [Fact]
    public async Task Software_master_loads_the_config_table_script_whose_MakeConfigtablesArray_its_lists_call()
    {
        using var browser = await Admin();
        var page = await Read(await browser.GetAsync(_site.Url("Software/Antivirus/Default.aspx")));
        Assert.Contains("MakeConfigtablesArray(", page);
        var src = System.Text.RegularExpressions.Regex.Match(page, "src=\"/(js/ConfigTable\\.js\\.aspx[^\"]*)\"").Groups[1].Value;
        Assert.Contains("function MakeConfigtablesArray(", await Read(await browser.GetAsync(_site.Url(src))));
    }

    [Fact]
    public async Task Antivirus_list_shows_the_names_and_its_actions_add_refuse_empty_or_double_names_and_delete()
    {
        _site.Sql("DELETE FROM tsysantivirus; INSERT INTO tsysantivirus (Software) VALUES ('%sophos%'), ('%eset%')");
        using var browser = await Admin();
        var page = await Read(await browser.GetAsync(_site.Url("Software/Antivirus/Default.aspx")));
        Assert.Contains("Anti-Virus Software", page);                                   // its config bar, inside the software master
        Assert.Contains("id=\"navigationLeft\"", page);
        Assert.True(page.IndexOf("<tr id=\"%eset%\">") is > 0 and var eset && eset < page.IndexOf("<tr id=\"%sophos%\">"));  // ordered by name

        var form = await Read(await browser.GetAsync(_site.Url("Software/Antivirus/AntivirusActions.aspx?action=frmaddantivirus")));
        Assert.Contains("name=\"name\"", form);
        Assert.Empty(await Read(await browser.GetAsync(_site.Url("Software/Antivirus/AntivirusActions.aspx?action=other"))));

        async Task<string> Post(string query, params (string, string)[] fields) =>
            await Read(await browser.PostAsync(_site.Url("Software/Antivirus/AntivirusActions.aspx" + query),
                new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)))));
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\",\"AddedRows\":[[\"%mcafee%\"]],\"ErrorType\":\"\"}", await Post("?action=frmaddantivirus", ("name", " %mcafee% ")));
        Assert.Contains("\"Error\":true", await Post("?action=frmaddantivirus", ("name", "  ")));
        Assert.Contains("\"Error\":true", await Post("?action=frmaddantivirus", ("name", "%ESET%")));   // names compare without case
        await Post("", ("Software", "%sophos%"), ("row_id", "%sophos%"), ("action", "deltsysantivirus"));

        page = await Read(await browser.GetAsync(_site.Url("Software/Antivirus/Default.aspx")));
        Assert.Contains("<tr id=\"%mcafee%\">", page);
        Assert.DoesNotContain("<tr id=\"%sophos%\">", page);
    }

    [Fact]
    public async Task An_anti_virus_name_edited_in_the_table_is_saved_and_a_taken_name_refused()
    {
        _site.Sql("INSERT INTO tsysantivirus (Software) VALUES ('%trend%'), ('%avast%')");
        using var browser = await Admin();
        async Task<string> Edit(string value, string original) => await Read(await browser.PostAsync(_site.Url("Software/Antivirus/AntivirusActions.aspx"),
            new FormUrlEncodedContent(new Dictionary<string, string> { ["action"] = "edittsysantivirus", ["value"] = value, ["originalvalue"] = original })));
        Assert.Equal("%trend micro%", await Edit("%trend micro%", "%trend%"));
        Assert.Contains("\"Error\":true", await Edit("%avast%", "%trend micro%"));
        var page = await Read(await browser.GetAsync(_site.Url("Software/Antivirus/Default.aspx")));
        Assert.Contains("<tr id=\"%trend micro%\">", page);
        Assert.DoesNotContain("<tr id=\"%trend%\">", page);
    }

    [Fact]
    public async Task Software_licence_list_shows_the_tracked_licences_by_name()
    {
        _site.Sql("DELETE FROM tblLicenses; INSERT INTO tblLicenses (LicenseidID, softwareName) VALUES (7, 'Office <2021>'), (3, 'Acrobat')");
        using var browser = await Admin();
        var page = await Read(await browser.GetAsync(_site.Url("Software/licenses/SoftwareLicenses.aspx")));
        Assert.Contains("Software License Tracking", page);
        var acrobat = page.IndexOf("<tr id=\"3\">");
        Assert.True(acrobat > 0 && acrobat < page.IndexOf("<tr id=\"7\">"), page);
        Assert.Contains("axis=\"softwareName\">Office &lt;2021&gt;</td>", page);
    }

    // the running scanning service reloads the product keys its software scan reads when tsysupdate.ScanningData changes (ScanConfiguration)
    [Fact]
    public async Task A_product_key_change_is_stamped_for_the_scanning_service()
    {
        _site.Sql("UPDATE tsysupdate SET ScanningData = NULL");
        using var browser = await Admin();
        await Read(await browser.PostAsync(_site.Url("Software/ProductKeys/ProductKeysActions.aspx"), new FormUrlEncodedContent(new Dictionary<string, string> { ["action"] = "toggleAll", ["enable"] = "true" })));
        using var conn = new MySqlConnector.MySqlConnection($"Server=127.0.0.1;Port=3306;Database={_site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        Assert.IsType<DateTime>(new MySqlConnector.MySqlCommand("SELECT ScanningData FROM tsysupdate", conn).ExecuteScalar());
    }

    [Fact]
    public async Task Product_key_list_and_its_actions_add_refuse_missing_fields_toggle_change_type_and_delete()
    {
        _site.Sql("DELETE FROM TsysSerials; INSERT INTO TsysSerials (Product, Regkey, Value, SerialID, Enabled, Variations) VALUES ('Zip', 'HKLM\\Software\\Zip', 'Key', 3, 0, 1)");
        using var browser = await Admin();
        async Task<string> Post(string query, params (string, string)[] fields) =>
            await Read(await browser.PostAsync(_site.Url("Software/ProductKeys/ProductKeysActions.aspx" + query),
                new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)))));

        var form = await Read(await browser.GetAsync(_site.Url("Software/ProductKeys/ProductKeysActions.aspx?action=actproductkeyadd")));
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(form, "<form[^>]*>.*?name=\"Regkey\".*?</form>", System.Text.RegularExpressions.RegexOptions.Singleline));
        var added = await Post("?action=actproductkeyadd", ("Product", "Acme"), ("Regkey", "HKLM\\Software\\Acme"), ("value", "Serial"), ("Type", "2"), ("Enabled", "on"));
        Assert.Contains("\"Error\":false", added);
        Assert.Contains("<option value=\\\"2\\\" selected='selected'>Adobe</option>", added);   // in the JSON, quotes escaped
        Assert.Contains("\"Error\":true", await Post("?action=actproductkeyadd", ("Product", "Other"), ("Regkey", ""), ("value", "x"), ("Type", "1")));
        var twice = await Post("?action=actproductkeyadd", ("Product", "zip"), ("Regkey", "k"), ("value", "x"), ("Type", "1"));
        Assert.True(twice.Contains("\"Error\":true"), twice);     // product names compare without case
        await Post("", ("action", "CHKeditTsysSerials"), ("row_id", "Zip"), ("Enabled", "1"));
        await Post("", ("action", "SELECTeditTsysSerials"), ("row_id", "Zip"), ("SerialID", "1"));

        var page = await Read(await browser.GetAsync(_site.Url("Software/ProductKeys/Default.aspx")));
        Assert.Contains("Scanned Product keys", page);
        Assert.Matches("<tr id=\"Acme\">\\s*<td>.*?</td>\\s*<td[^>]*><input title=\"Enabled\" type=\"checkbox\" class=\"enable\" checked='checked' />", page);
        Assert.Matches("<tr id=\"Zip\">\\s*<td>.*?</td>\\s*<td[^>]*><input title=\"Enabled\" type=\"checkbox\" class=\"enable\" checked='checked' />", page);
        Assert.True(page.IndexOf("<tr id=\"Acme\">") < page.IndexOf("<tr id=\"Zip\">"));

        await Post("", ("action", "toggleAll"), ("enable", "false"));
        await Post("", ("action", "delTsysSerials"), ("row_id", "Acme"));
        page = await Read(await browser.GetAsync(_site.Url("Software/ProductKeys/Default.aspx")));
        Assert.DoesNotContain("<tr id=\"Acme\">", page);
        Assert.DoesNotContain("class=\"enable\" checked", page);
        Assert.Matches("<option value=\"1\"\\s+selected='selected'>Microsoft", page);
    }

    [Fact]
    public async Task Software_authorization_lists_software_with_asset_counts_filters_pages_and_rates()
    {
        _site.Sql("DELETE FROM tblSoftware; DELETE FROM tblSoftwareUni; DELETE FROM tblSafeguids;" +
                  "INSERT INTO tblSoftwareUni (SoftID, softwareName, SoftwarePublisher, Approved) VALUES (1, '7-Zip', 'Igor', 0), (2, 'Chrome', 'Google', 1), (3, 'Earth', 'Google', 2);" +
                  "INSERT INTO tblSoftware (AssetID, softID) VALUES (10, 2), (11, 2), (11, 2), (10, 3)");
        using var browser = await Admin();
        var page = await Read(await browser.GetAsync(_site.Url("Software/Authorization/Default.aspx")));
        Assert.Contains("id=\"tblsoftware\"", page);
        Assert.Contains("Allowed Active-X Controls", page);

        async Task<System.Text.Json.Nodes.JsonNode> List(string query) => System.Text.Json.Nodes.JsonNode.Parse(
            await Read(await browser.GetAsync(_site.Url("Software/Authorization/AuthorActions.aspx?action=getsoftware&sEcho=4&iDisplayStart=0&iDisplayLength=2&iSortCol_0=3&sSortDir_0=desc" + query))))!;
        var list = await List("");
        Assert.Equal(4, list["sEcho"]!.GetValue<int>());
        Assert.Equal(3, list["iTotalRecords"]!.GetValue<int>());
        Assert.Equal(3, list["iTotalDisplayRecords"]!.GetValue<int>());
        Assert.Equal(new[] { "Chrome 2", "Earth 1" }, list["aaData"]!.AsArray().Select(r => $"{r!["1"]} {r!["3"]}"));     // assets counted once, most used first, two a page
        Assert.Equal("2", list["aaData"]![0]!["DT_RowId"]!.ToJsonString());
        Assert.Equal(new[] { "Earth" }, (await List("&sSearch_2=goo&sSearch_4=denied"))["aaData"]!.AsArray().Select(r => r!["1"]!.GetValue<string>()));

        await List("&sSearch_2=google&save=unwanted");                                  // "Set all results to unwanted" on the filtered rows
        var one = await Read(await browser.PostAsync(_site.Url("Software/Authorization/AuthorActions.aspx?action=setapproved"),
            new FormUrlEncodedContent(new Dictionary<string, string> { ["val"] = "1", ["rowid"] = "1" })));
        Assert.Contains("rel=\\\"1\\\" title=\\\"approved\\\"><img src=\\\"/images/ok.png\\\" width=\\\"12\\\" height=\\\"12\\\" class=\\\"selected\\\"", one);
        Assert.Equal(new[] { "7-Zip" }, (await List("&sSearch_4=approved"))["aaData"]!.AsArray().Select(r => r!["1"]!.GetValue<string>()));
        Assert.Equal(2, (await List("&sSearch_4=unwanted"))["iTotalDisplayRecords"]!.GetValue<int>());

        async Task<string> ActiveX(params (string, string)[] fields) => await Read(await browser.PostAsync(_site.Url("Software/Authorization/ActivexActions.aspx?action=frmaddactivex"),
            new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)))));
        Assert.Contains("name=\"guid\"", await Read(await browser.GetAsync(_site.Url("Software/Authorization/ActivexActions.aspx?action=frmaddactivex"))));
        Assert.Contains("\"Error\":false", await ActiveX(("guid", "{D27CDB6E-AE6D-11CF-96B8-444553540000}"), ("remark", "Flash")));
        Assert.Contains("\"Error\":true", await ActiveX(("guid", " "), ("remark", "none")));
        page = await Read(await browser.GetAsync(_site.Url("Software/Authorization/Default.aspx")));
        Assert.Contains("<td axis=\"Remark\">Flash</td>", page);
    }
}
