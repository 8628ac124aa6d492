using System.Net;
using System.Text.RegularExpressions;

namespace WebConsole.Tests;

public class KnowledgebaseOptionsFixture : IDisposable
{
    // the built-in admin is an agent of team 2; no category is open to every user, kbsort 0 shows the options page's order
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr6kb", true,
        "UPDATE htblsettings SET kbenabled = 1, kbagentonly = 0, kbsort = 0, showkbembeddedimages = 0;" +
        "INSERT INTO htblteams (teamid, teamname) VALUES (1, 'Desk'), (2, 'Field');" +
        "INSERT INTO htblagents (userid, active) SELECT userid, 1 FROM htblusers WHERE username = 'Unauthenticated';" +
        "INSERT INTO htblagentteam (agentid, teamid) SELECT userid, 2 FROM htblusers WHERE username = 'Unauthenticated';" +
        "INSERT INTO htblknowledgebasecategories (kbcatid, name, useraccess, sortorder) VALUES (1, 'Printers', 0, 1), (2, 'Network', 0, 2), (3, 'Phones', 0, 3), (4, 'Manuals', 1, 4);" +
        "INSERT INTO htblknowledgebase (kbid, kbcatid, title, message, added, createdby, sortorder) VALUES " +
        "(1, 1, 'Replace toner', 'Open the cover', '2026-01-02 10:00:00', 1, 1), (2, 1, 'Clear a jam', 'Pull the tray', '2026-01-03 10:00:00', 1, 2), " +
        "(3, 3, 'Voicemail', 'Dial 99', '2026-01-04 10:00:00', 1, 1);");
    public void Dispose() => Site.Dispose();
}

/// <summary>The knowledge base options (Knowledgebase/KnowledgebaseOptions: KnowledgebaseActions.aspx as its page and config
/// tables post) and the article dialogs' files, as the signed-in built-in admin.</summary>
public class KnowledgebaseOptionsTests(KnowledgebaseOptionsFixture fixture) : IClassFixture<KnowledgebaseOptionsFixture>
{
    private const string Actions = "Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx";
    private readonly ConsoleSite _site = fixture.Site;

    private async Task<HttpClient> Admin()
    {
        var browser = _site.Browser();
        Assert.Equal(HttpStatusCode.Found, (await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);
        return browser;
    }

    private async Task<string> Post(HttpClient browser, string path, Dictionary<string, string> form, params (string Name, string Content)[] files)
    {
        using var body = new MultipartFormDataContent();
        foreach (var field in form) body.Add(new StringContent(field.Value), field.Key);
        foreach (var file in files) body.Add(new ByteArrayContent(System.Text.Encoding.UTF8.GetBytes(file.Content)), "kbfiles", file.Name);
        var answer = await browser.PostAsync(_site.Url(path), body);
        var reply = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, reply);
        return reply;
    }

    private static string[] Names(string optionsPage) =>
        Regex.Matches(optionsPage, @"<td class=""required"" axis=""name"">([^<]+)</td>").Select(m => m.Groups[1].Value).ToArray();

    [Fact]
    public async Task Team_permissions_are_shown_and_saved_and_open_a_category_to_the_agents_team()
    {
        var browser = await Admin();
        Assert.DoesNotContain("Network", await browser.GetStringAsync(_site.Url("Knowledgebase/Default.aspx")));
        Assert.Contains("<tr data-id=\"2\">", await browser.GetStringAsync(_site.Url(Actions + "?action=getkbcategory&id=2")));

        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Post(browser, Actions + "?action=kbteampermissions", new() { ["id"] = "2", ["teams"] = "{\"1\":\"11\",\"2\":\"10\"}" }));
        var dialog = await browser.GetStringAsync(_site.Url(Actions + "?action=getkbcategory&id=2"));
        Assert.Matches(@"<tr data-id=""1"">(?:(?!</tr>).)*class=""teams"" type=""checkbox"" checked=""checked""/>(?:(?!</tr>).)*class=""teameditaccess"" type=""checkbox"" checked=""checked""/>", dialog.Replace("\r\n", " "));
        Assert.Matches(@"<tr data-id=""2"">(?:(?!</tr>).)*class=""teams"" type=""checkbox"" checked=""checked""/>(?:(?!</tr>).)*class=""teameditaccess"" type=""checkbox"" />", dialog.Replace("\r\n", " "));
        Assert.Contains("Network", await (await Admin()).GetStringAsync(_site.Url("Knowledgebase/Default.aspx")));   // read at the next sign-in

        Assert.Contains("\"Error\":true", await Post(browser, Actions + "?action=kbteampermissions", new() { ["id"] = "2", ["teams"] = "{not json" }));
        Assert.Contains("\"Error\":true", await Post(browser, Actions + "?action=kbteampermissions", new() { ["id"] = "77", ["teams"] = "{}" }));
        Assert.Contains("checked=\"checked\"", await browser.GetStringAsync(_site.Url(Actions + "?action=getkbcategory&id=2")));   // the refused posts kept them
    }

    [Fact]
    public async Task Category_order_colour_name_and_user_access_and_article_order_are_saved()
    {
        var browser = await Admin();
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Post(browser, Actions + "?action=catsort", new() { ["ids"] = "4,3,1,2" }));
        Assert.Contains("\"Error\":true", await Post(browser, Actions + "?action=catsort", new() { ["ids"] = "4,x" }));
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Post(browser, Actions + "?action=changekbcolor&id=3", new() { ["color"] = "#aa0000" }));
        Assert.Contains("\"Error\":true", await Post(browser, Actions + "?action=changekbcolor&id=77", new() { ["color"] = "#aa0000" }));
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\",\"AddedRows\":[[\"Telephones\"]]}",
            await Post(browser, Actions, new() { ["action"] = "editcategories", ["value"] = "Telephones", ["categoryid"] = "3", ["originalvalue"] = "Phones" }));
        Assert.Contains("\"Error\":true", await Post(browser, Actions, new() { ["action"] = "editcategories", ["value"] = " ", ["categoryid"] = "3" }));
        await Post(browser, Actions, new() { ["action"] = "CHKeditcategories", ["useraccess"] = "1", ["categoryid"] = "1", ["name"] = "Printers" });

        var options = await browser.GetStringAsync(_site.Url("Knowledgebase/KnowledgebaseOptions/Default.aspx"));
        Assert.Equal(new[] { "Manuals", "Telephones", "Printers", "Network" }, Names(options));
        Assert.Contains("background-color: #aa0000; color: #aa0000;\" type=\"text\" data-id=\"3\"", options);
        Assert.Matches(@"data-id=""1"" class=""kbcolor""/></td>\s*<td><input type=""checkbox"" title=""useraccess"" name=""useraccess"" checked=""checked""/>", options);

        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Post(browser, Actions + "?action=artsort", new() { ["ids"] = "2,1" }));
        var category = await browser.GetStringAsync(_site.Url("Knowledgebase/Default.aspx?catid=1"));   // kbsort 0: the order set here
        Assert.True(category.IndexOf(">Clear a jam</strong>") > 0 && category.IndexOf(">Clear a jam</strong>") < category.IndexOf(">Replace toner</strong>"));
    }

    [Fact]
    public async Task Deleting_a_category_removes_its_articles_and_an_unknown_one_is_refused()
    {
        var browser = await Admin();
        var added = await Post(browser, Actions + "?action=addkbcategory", new() { ["title"] = "Old stuff", ["color"] = "#000000" });
        var catid = Regex.Match(added, @"\[\[""Old stuff"",(\d+),").Groups[1].Value;
        var article = await Post(browser, Actions + "?action=addkbarticle&id=" + catid, new() { ["title"] = "Fax setup", ["kbtext"] = "x" }, ("fax.txt", "dial 0"));
        var kbid = Regex.Match(article, @"\[\[""Fax setup"",(\d+),").Groups[1].Value;
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Post(browser, Actions, new() { ["action"] = "delCat", ["categoryid"] = catid, ["name"] = "Old stuff" }));
        Assert.DoesNotContain("Old stuff", await browser.GetStringAsync(_site.Url("Knowledgebase/KnowledgebaseOptions/Default.aspx")));
        Assert.Equal(HttpStatusCode.Found, (await browser.GetAsync(_site.Url("Knowledgebase/Default.aspx?kbid=" + kbid))).StatusCode);
        Assert.Contains("\"Error\":true", await Post(browser, Actions, new() { ["action"] = "delCat", ["categoryid"] = catid }));
        Assert.Contains("\"Error\":true", await Post(browser, Actions, new() { ["action"] = "delkbarticle", ["kbid"] = kbid }));
    }

    [Fact]
    public async Task Article_files_are_kept_downloaded_and_removed_through_the_dialogs()
    {
        var browser = await Admin();
        var added = await Post(browser, Actions + "?action=addkbarticle&id=4", new() { ["title"] = "Printer manual", ["kbtext"] = "<p>See the files</p>", ["catid"] = "4" },
            ("manual.txt", "page 1"), ("setup.txt", "step 1"));
        var kbid = Regex.Match(added, @"\[\[""Printer manual"",(\d+),""Unauthenticated"",").Groups[1].Value;

        async Task<Dictionary<string, string>> Files()   // the article page's attachment links: file name → uid
        {
            var page = await browser.GetStringAsync(_site.Url("Knowledgebase/Default.aspx?kbid=" + kbid));
            return Regex.Matches(page, @"action=getattachment&amp;fileuid=(\w+)&kbid=" + kbid + @"[^>]*>(?:<[^>]*>|\s|&nbsp;)*([\w.]+)").ToDictionary(m => m.Groups[2].Value, m => m.Groups[1].Value);
        }
        var files = await Files();
        Assert.Equal(new[] { "manual.txt", "setup.txt" }, files.Keys.OrderBy(k => k));
        var download = await browser.GetAsync(_site.Url($"Knowledgebase/KnowledgebasePageActions.aspx?action=getattachment&fileuid={files["manual.txt"]}&kbid={kbid}"));
        Assert.Equal("page 1", await download.Content.ReadAsStringAsync());
        Assert.Equal("manual.txt", download.Content.Headers.ContentDisposition!.FileName!.Trim('"'));
        Assert.Equal(HttpStatusCode.NotFound, (await browser.GetAsync(_site.Url($"Knowledgebase/KnowledgebasePageActions.aspx?action=getattachment&fileuid={files["manual.txt"]}&kbid=1"))).StatusCode);

        // the options' edit dialog lists them by content id; it removes one and adds one
        Assert.Contains($"data-contentid=\"{kbid}_setup.txt\"", await browser.GetStringAsync(_site.Url(Actions + "?action=editkbarticle&id=" + kbid)));
        Assert.Contains("\"Error\":false", await Post(browser, Actions + "?action=editkbarticle&id=" + kbid,
            new() { ["name"] = "Printer manual", ["category"] = "4", ["kbtext"] = "<p>See the files</p>", ["filestodelete"] = $"|||{kbid}_setup.txt" }, ("wiring.txt", "red to red")));
        var kept = await Files();
        Assert.Equal(new[] { "manual.txt", "wiring.txt" }, kept.Keys.OrderBy(k => k));
        Assert.Equal(HttpStatusCode.NotFound, (await browser.GetAsync(_site.Url($"Knowledgebase/KnowledgebasePageActions.aspx?action=getattachment&fileuid={files["setup.txt"]}&kbid={kbid}"))).StatusCode);

        // the knowledge base page's edit dialog (name, category, kbid in its address) and its delete
        await browser.GetStringAsync(_site.Url("Knowledgebase/Default.aspx"));   // keeps the categories the user may add to
        Assert.Contains("name=\"name\"", await browser.GetStringAsync(_site.Url("Knowledgebase/KnowledgebasePageActions.aspx?action=editkbarticle&kbid=" + kbid)));
        Assert.Contains("\"Error\":false", await Post(browser, "Knowledgebase/KnowledgebasePageActions.aspx?action=editkbarticle&kbid=" + kbid,
            new() { ["name"] = "Printer manual v2", ["category"] = "4", ["text"] = "<p>Updated</p>", ["filestodelete"] = $"|||{kbid}_manual.txt" }));
        Assert.Equal(new[] { "wiring.txt" }, (await Files()).Keys);
        Assert.Contains(">Printer manual v2</h1>", await browser.GetStringAsync(_site.Url("Knowledgebase/Default.aspx?kbid=" + kbid)));
        Assert.Contains("\"Error\":true", await Post(browser, "Knowledgebase/KnowledgebasePageActions.aspx?action=editkbarticle&kbid=" + kbid, new() { ["name"] = " ", ["category"] = "4", ["text"] = "" }));
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Post(browser, "Knowledgebase/KnowledgebasePageActions.aspx?action=delkbarticle&kbid=" + kbid, new()));
        Assert.Equal(HttpStatusCode.NotFound, (await browser.GetAsync(_site.Url($"Knowledgebase/KnowledgebasePageActions.aspx?action=getattachment&fileuid={kept["wiring.txt"]}&kbid={kbid}"))).StatusCode);
    }
}
