using System.Net;

namespace WebConsole.Tests;

public class KnowledgebaseFixture : IDisposable
{
    // the categories are cached when the application starts, so they are in the database before it
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_w11", true,
        "UPDATE htblsettings SET kbenabled = 1, kbagentonly = 0, kbsort = 1, showkbembeddedimages = 0;" +
        "INSERT INTO htblknowledgebasecategories (kbcatid, name, useraccess) VALUES (1, 'Printers', 1), (2, 'Network', 0), (3, 'Scanners', 1), (4, 'Monitors', 1);" +
        "INSERT INTO htblknowledgebase (kbid, kbcatid, title, message, added, createdby) VALUES " +
        "(1, 1, 'Replace toner', '<p>Open the front <b>cover</b><script>alert(1)</script></p><img src=\"cid:img1\"/>', '2026-01-02 10:00:00', 1), " +
        "(2, 1, 'Clear a paper jam', 'Pull the tray', '2026-01-03 10:00:00', 1), (3, 2, 'VPN setup', 'Use the VPN client', '2026-01-04 10:00:00', 1);" +
        "INSERT INTO htblfiles (fileid, uid) VALUES (1, 'f1'), (2, 'f2');" +
        "INSERT INTO htblknowledgebaseattachments (kbid, fileid, filename, contentid) VALUES (1, 1, 'toner.pdf', NULL), (1, 2, 'inline.png', 'img1');");
    public void Dispose() => Site.Dispose();
}

/// <summary>The knowledge base (Knowledgebase/Default.aspx and KBArticle.aspx) as the signed-in built-in admin, who is no
/// helpdesk agent and so reads only the categories open to every user.</summary>
public class KnowledgebaseTests(KnowledgebaseFixture fixture) : IClassFixture<KnowledgebaseFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    private async Task<HttpResponseMessage> AdminGet(string path)
    {
        var browser = _site.Browser();
        var login = await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser");
        Assert.Equal(HttpStatusCode.Found, login.StatusCode);
        return await browser.GetAsync(_site.Url(path));
    }

    private async Task<string> AdminPage(string path)
    {
        var answer = await AdminGet(path);
        var page = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, page);
        return page;
    }

    [Fact]
    public async Task Overview_lists_the_readable_categories_with_their_articles_by_name()
    {
        var page = await AdminPage("Knowledgebase/Default.aspx");
        Assert.Matches(@"<span>Printers</span>\s*<span class=""kbCategoryAmount"">\(2\)</span>", page);
        Assert.True(page.IndexOf(">Clear a paper jam</a>") > 0 && page.IndexOf(">Clear a paper jam</a>") < page.IndexOf(">Replace toner</a>"));   // kbsort 1: by name
        Assert.DoesNotContain("Network", page);     // agents only
        Assert.DoesNotContain("VPN setup", page);
    }

    [Fact]
    public async Task Article_page_shows_the_sanitized_text_and_the_attachments_not_shown_inline()
    {
        var page = await AdminPage("Knowledgebase/Default.aspx?kbid=1");
        Assert.Contains(">Replace toner</h1>", page);
        Assert.Contains("<p>Open the front <b>cover</b></p>", page);
        Assert.DoesNotContain("alert(1)", page);
        Assert.Contains("action=getattachment&amp;fileuid=f1&kbid=1", page);
        Assert.DoesNotContain("fileuid=f2", page);
        _site.Sql("UPDATE htblsettings SET showkbembeddedimages = 1");
        try { Assert.Contains("fileuid=f2", await AdminPage("Knowledgebase/Default.aspx?kbid=1")); }   // the setting lists the embedded images too
        finally { _site.Sql("UPDATE htblsettings SET showkbembeddedimages = 0"); }
        Assert.Contains("Open the front", await AdminPage("Knowledgebase/KBArticle.aspx?kbid=1"));
    }

    [Fact]
    public async Task Category_page_lists_its_articles_and_an_agents_only_article_is_not_shown()
    {
        var page = await AdminPage("Knowledgebase/Default.aspx?catid=1");
        Assert.Contains("<strong style=\"white-space: nowrap;\">Replace toner</strong>", page);
        Assert.DoesNotContain("VPN setup", page);
        var hidden = await AdminGet("Knowledgebase/Default.aspx?kbid=3");
        Assert.Equal(HttpStatusCode.Found, hidden.StatusCode);
        Assert.EndsWith("Knowledgebase/Default.aspx", hidden.Headers.Location!.ToString());
    }

    private async Task<string> AdminPost(string path, Dictionary<string, string> form)
    {
        var browser = _site.Browser();
        await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser");
        var answer = await browser.PostAsync(_site.Url(path), new FormUrlEncodedContent(form));
        var reply = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, reply);
        return reply;
    }

    [Fact]
    public async Task Options_dialogs_add_a_category_and_add_and_edit_an_article_and_refuse_a_blank_title()
    {
        const string actions = "Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=";
        Assert.Matches(@"^\{""Error"":false,""Emsg"":"""",""AddedRows"":\[\[""Phones"",\d+,""<input style=\\""width: 20px; background-color: #336699;", await AdminPost(actions + "addkbcategory", new() { ["title"] = "Phones", ["color"] = "#336699" }));
        Assert.Contains("\"Error\":true", await AdminPost(actions + "addkbcategory", new() { ["title"] = "  ", ["color"] = "" }));
        Assert.Contains("\"Error\":true", await AdminPost(actions + "addkbarticle&id=99", new() { ["title"] = "Orphan", ["kbtext"] = "x" }));

        var added = await AdminPost(actions + "addkbarticle&id=3", new() { ["title"] = "Load paper", ["kbtext"] = "<p>Fill tray 2</p>" });
        var kbid = System.Text.RegularExpressions.Regex.Match(added, @"\[\[""Load paper"",(\d+),").Groups[1].Value;
        Assert.Contains(">Load paper</strong>", await AdminPage("Knowledgebase/Default.aspx?catid=3"));
        Assert.Matches(@"<span>Scanners</span>\s*<span class=""kbCategoryAmount"">\(1\)</span>", await AdminPage("Knowledgebase/Default.aspx"));          // the category cache was renewed

        Assert.Contains("\"Error\":false", await AdminPost(actions + "editkbarticle&id=" + kbid, new() { ["name"] = "Load paper in tray 2", ["category"] = "3", ["kbtext"] = "<p>Fill it</p>" }));
        var article = await AdminPage("Knowledgebase/Default.aspx?kbid=" + kbid);
        Assert.Contains(">Load paper in tray 2</h1>", article);
        Assert.Contains("<p>Fill it</p>", article);
        Assert.Contains("\"Error\":true", await AdminPost(actions + "editkbarticle&id=9999", new() { ["name"] = "None", ["category"] = "3", ["kbtext"] = "" }));
    }

    [Theory]
    [InlineData("TONER", "<span>toner</span>", true)]        // title and text match, case-insensitive, marked
    [InlineData("VPN", "", false)]                           // only in an agents-only category
    public async Task Search_keeps_the_text_in_the_session_and_lists_the_readable_matches(string text, string mark, bool found)
    {
        var browser = _site.Browser();
        await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser");
        var set = await browser.PostAsync(_site.Url("Knowledgebase/KnowledgebasePageActions.aspx?action=setkbsearch"),
            new FormUrlEncodedContent(new Dictionary<string, string> { ["search"] = Uri.EscapeDataString(text) }));
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await set.Content.ReadAsStringAsync());
        var page = await (await browser.GetAsync(_site.Url("Knowledgebase/Default.aspx?srch=1"))).Content.ReadAsStringAsync();
        Assert.Equal(found, page.Contains("Default.aspx?kbid=1\" class=\"kblink\">Replace " + mark));
        Assert.Equal(!found, page.Contains("No articles matched your search"));
    }

    [Fact]
    public async Task Options_page_lists_every_category_and_serves_the_add_dialogs()
    {
        var page = await AdminPage("Knowledgebase/KnowledgebaseOptions/Default.aspx");
        Assert.Contains("<td class=\"required\" axis=\"name\">Printers</td>", page);
        Assert.Contains("<td class=\"required\" axis=\"name\">Network</td>", page);     // the options list all categories
        Assert.Contains("name=\"color\"", await AdminPage("Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=addkbcategory"));
        Assert.Contains("name=\"kbtext\"", await AdminPage("Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=addkbarticle&id=1"));
    }

    [Fact]
    public async Task Add_article_dialog_of_the_page_adds_to_the_chosen_category_and_refuses_an_unknown_one()
    {
        const string add = "Knowledgebase/KnowledgebasePageActions.aspx?action=addknowledge&catid=4";
        var browser = _site.Browser();
        await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser");
        await browser.GetStringAsync(_site.Url("Knowledgebase/Default.aspx"));          // keeps the categories the user may add to
        Assert.Contains("<option selected=\"selected\" value=\"4\">", await browser.GetStringAsync(_site.Url(add)));
        Assert.Contains("\"Error\":true", await AdminPost(add, new() { ["title"] = "Lost", ["category"] = "77", ["text"] = "x" }));
        var added = await AdminPost(add, new() { ["title"] = "Calibrate colours", ["category"] = "4", ["text"] = "<p>Run the wizard</p>" });
        var kbid = System.Text.RegularExpressions.Regex.Match(added, @"^\{""Error"":false,""Emsg"":"""",""AddedRows"":\[\[4,(\d+)\]\]\}$").Groups[1].Value;
        Assert.Contains(">Calibrate colours</h1>", await AdminPage("Knowledgebase/Default.aspx?kbid=" + kbid));
    }
}
