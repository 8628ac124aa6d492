using System.Net;

namespace WebConsole.Tests;

public class HelpdeskConfigFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_w9", true);
    public void Dispose() => Site.Dispose();
}

/// <summary>The configuration master (configuration/Config.master) and the helpdesk look configuration
/// (configuration/HelpdeskLook: Default.aspx, HelpdeskLookActions.aspx, HeaderExample.aspx), as the built-in admin uses them.</summary>
public class HelpdeskConfigTests(HelpdeskConfigFixture fixture) : IClassFixture<HelpdeskConfigFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    private async Task<HttpClient> Admin()
    {
        var browser = _site.Browser();
        var login = await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser");
        Assert.Equal(HttpStatusCode.Found, login.StatusCode);
        return browser;
    }

    private static async Task<string> Ok(HttpResponseMessage answer)
    {
        var page = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, page);
        return page;
    }

    private Task<HttpResponseMessage> EditLook(HttpClient browser, string id, string value) =>
        browser.PostAsync(_site.Url("configuration/HelpdeskLook/HelpdeskLookActions.aspx?action=editlook&id=" + id),
            new FormUrlEncodedContent(new Dictionary<string, string> { ["color"] = value }));

    [Fact]
    public async Task Look_page_is_drawn_in_the_configuration_master_with_the_stored_look()
    {
        using var browser = await Admin();
        await Ok(await EditLook(browser, "colorbg", "#123456"));
        await Ok(await EditLook(browser, "name", "Service desk"));
        await Ok(await EditLook(browser, "singlebg", "1"));
        var page = await Ok(await browser.GetAsync(_site.Url("configuration/HelpdeskLook/Default.aspx")));
        Assert.Contains("<div id=\"navigationLeft\">", page);                         // Config.master's left menu
        Assert.Contains("configuration/HelpdeskLook", page);                        // its "Look & feel" link
        Assert.Contains("id=\"contentSite\"", page);
        Assert.Contains("background-color: #123456", page);                         // the look row, read from the application's hdlook
        Assert.Contains("Service desk", page);
        Assert.Contains("checked=\"checked\" value=\"1\" id=\"headertype1\"", page);
    }

    [Fact]
    public async Task Editing_a_look_setting_stores_it_and_the_header_example_shows_it_an_unknown_setting_is_refused()
    {
        using var browser = await Admin();
        Assert.Contains("\"Error\":false", await Ok(await EditLook(browser, "colortext", "#ab12cd")));
        Assert.Contains("\"Error\":false", await Ok(await EditLook(browser, "nameshadow", "1")));
        var example = await Ok(await browser.GetAsync(_site.Url("configuration/HelpdeskLook/HeaderExample.aspx")));
        Assert.Contains("#ab12cd", example);
        Assert.Contains("2px 1px #888888", example);                                // nameshadow on

        Assert.Contains("\"Error\":true", await Ok(await EditLook(browser, "logo = 'x', name", "y")));
    }

    [Fact]
    public async Task Uploaded_logo_appears_in_the_header_example_until_removed_a_non_image_is_refused()
    {
        using var browser = await Admin();
        var url = _site.Url("configuration/HelpdeskLook/HelpdeskLookActions.aspx?action=hdlogo");
        Assert.Contains("frmUploadLogo", await Ok(await browser.GetAsync(url)));

        MultipartFormDataContent Upload(string name)
        {
            var content = new MultipartFormDataContent();
            content.Add(new ByteArrayContent([0x89, 0x50, 0x4E, 0x47, 1, 2, 3]), "FileLogo", name);
            return content;
        }
        var refused = await browser.PostAsync(url, Upload("notes.txt"));
        Assert.Equal(HttpStatusCode.Found, refused.StatusCode);
        Assert.Contains("error=", refused.Headers.Location!.ToString());

        await Ok(await browser.PostAsync(url, Upload("brand.png")));
        Assert.Contains("helpdesk/logo/logo.png", await Ok(await browser.GetAsync(_site.Url("configuration/HelpdeskLook/HeaderExample.aspx"))));

        Assert.Contains("\"Error\":false", await Ok(await browser.PostAsync(_site.Url("configuration/HelpdeskLook/HelpdeskLookActions.aspx?action=deletelogo"), null)));
        Assert.DoesNotContain("helpdesk/logo/", await Ok(await browser.GetAsync(_site.Url("configuration/HelpdeskLook/HeaderExample.aspx"))));
    }

    [Fact]
    public async Task Users_page_lists_teams_with_their_ticket_types_roles_with_members_and_the_first_page_of_users()
    {
        _site.Sql("DELETE FROM htblteams; DELETE FROM htbltickettypeteams; DELETE FROM tsysRoleMembers; DELETE FROM htblagentteam; DELETE FROM htblagents; DELETE FROM htblusers WHERE userdomain <> '..';" +
                  "INSERT INTO htblteams (teamid, teamname, color) VALUES (7, 'Servicedesk', '#00ff00');" +
                  "INSERT IGNORE INTO htbltickettypes (tickettypeid, typename) VALUES (71, 'Incident'), (72, 'Request');" +
                  "INSERT INTO htbltickettypeteams VALUES (71, 7), (72, 7);" +
                  "INSERT INTO tsysroles (roleid, name) VALUES (55, 'Auditors') ON DUPLICATE KEY UPDATE name = 'Auditors'; INSERT INTO tsysRoleMembers VALUES (55, 'CORP\\\\Audit');" +
                  "INSERT INTO htblusers (userid, username, userdomain, name, email) VALUES (501, 'ann', 'CORP', 'Ann Agent', 'ann@corp.test'), (502, 'bob', 'CORP', 'Bob Basic', '');" +
                  "INSERT INTO htblagents (userid, active) VALUES (501, 1); INSERT INTO htblagentteam (agentid, teamid) VALUES (501, 7);");
        using var browser = await Admin();
        var page = await Ok(await browser.GetAsync(_site.Url("configuration/HelpdeskUsers/Default.aspx")));
        Assert.Contains("<div id=\"navigationLeft\">", page);
        Assert.Contains("title=\"Incident, Request\">Incident, Request</td>", page);     // one row for team 7 with both types
        Assert.Contains("Auditors", page);
        Assert.Contains("CORP\\Audit", page);
        Assert.Contains("Ann Agent", page);                                               // CurrentUsers.aspx, run into the page
        Assert.Contains("Bob Basic", page);

        // the list filtered to agents: only Ann, counted 1, with her team
        var agents = await Ok(await browser.GetAsync(_site.Url("configuration/HelpdeskUsers/CurrentUsers.aspx?page=0&sort=2&order=asc&function=2")));
        Assert.Contains("Ann Agent", agents);
        Assert.Contains(">Servicedesk</a>", agents);
        Assert.DoesNotContain("Bob Basic", agents);
        Assert.Contains("id=\"countagents\">1<", agents);
    }
}
