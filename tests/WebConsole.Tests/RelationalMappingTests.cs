using System.Net;

namespace WebConsole.Tests;

public class RelationalMappingFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_w12", true);
    public void Dispose() => Site.Dispose();
}

/// <summary>The relation types configuration (configuration/RelationalMapping: Default.aspx and RelationalMappingActions.aspx), as the built-in admin uses it.</summary>
public class RelationalMappingTests(RelationalMappingFixture fixture) : IClassFixture<RelationalMappingFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    private async Task<HttpClient> Admin()
    {
        var browser = _site.Browser();
        Assert.Equal(HttpStatusCode.Found, (await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);
        return browser;
    }

    private static async Task<string> Ok(HttpResponseMessage answer)
    {
        var page = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, page);
        return page;
    }

    private Task<HttpResponseMessage> Post(HttpClient browser, string action, Dictionary<string, string> form) =>
        browser.PostAsync(_site.Url("configuration/RelationalMapping/RelationalMappingActions.aspx?action=" + action), new FormUrlEncodedContent(form));

    [Fact]
    public async Task Added_relation_type_is_listed_edited_and_removed()
    {
        using var browser = await Admin();
        Assert.Contains("id=\"reversename\"", await Ok(await browser.GetAsync(_site.Url("configuration/RelationalMapping/RelationalMappingActions.aspx?action=addrelationtype"))));
        var added = await Ok(await Post(browser, "addrelationtype", new() { ["name"] = "Backs up", ["reversename"] = "Backed up by", ["icon10"] = "b10.png", ["icon16"] = "b16.png" }));
        var id = System.Text.Json.JsonDocument.Parse(added).RootElement.GetProperty("RelationType").GetInt32().ToString();
        Assert.Equal("Mirrors", await Ok(await Post(browser, "relationtypestable", new() { ["RelationType"] = id, ["RelationTypename"] = "Mirrors", ["RelationTypenameReverse"] = "Backed up by", ["originalvalue"] = "Backs up" })));
        var page = await Ok(await browser.GetAsync(_site.Url("configuration/RelationalMapping/Default.aspx")));
        Assert.Contains("<div id=\"navigationLeft\">", page);
        Assert.Contains(">Mirrors</td>", page);
        Assert.Contains(">Backed up by</td>", page);
        Assert.Contains("\"Error\":false", await Ok(await Post(browser, "removerelationtype", new() { ["RelationType"] = id })));
        Assert.DoesNotContain("Mirrors", await Ok(await browser.GetAsync(_site.Url("configuration/RelationalMapping/Default.aspx"))));
    }

    [Fact]
    public async Task Built_in_relation_type_is_neither_edited_nor_removed()
    {
        _site.Sql("INSERT INTO tsysAssetRelationTypes (RelationTypeID, Name, Standard) VALUES (900, 'Connected to', 1)");
        using var browser = await Admin();
        Assert.Contains("\"Error\":true", await Ok(await Post(browser, "removerelationtype", new() { ["RelationType"] = "900" })));
        Assert.Contains("\"Error\":true", await Ok(await Post(browser, "relationtypestable", new() { ["RelationType"] = "900", ["RelationTypename"] = "X", ["originalvalue"] = "Connected to" })));
        var page = await Ok(await browser.GetAsync(_site.Url("configuration/RelationalMapping/Default.aspx")));
        Assert.Contains(">Connected to</td>", page);
    }
}
