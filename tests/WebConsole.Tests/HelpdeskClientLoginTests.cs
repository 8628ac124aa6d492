using System.Net;
using System.Text.RegularExpressions;

namespace WebConsole.Tests;

/// <summary>A user without ticket rights signs in through the login page's Windows login (`LS.WS.Login.WindowsLogonValid`: a bind
/// as MILETRA\aduser to LDAP://MILETRA) against the domain of .ci/services/70-sensor.sh, and reaches 213's start page
/// (helpdesk/Default.aspx) and Client.master. The user is made by the helpdesk users page's own posts (AD user → helpdesk user, the
/// make-agent picker's role); the role itself is put in by hand: the role dialogs that would make it are not built (README, WR-9).</summary>
public class HelpdeskClientLoginTests : IDisposable
{
    private const string Users = "configuration/HelpdeskUsers/HelpdeskUsersActions.aspx";
    private readonly ConsoleSite _site = new("miletra_adlogin_webconsole", true,
        "INSERT INTO tblADusers (Username, Userdomain, Displayname, Email) VALUES ('aduser', 'MILETRA', 'Ada User', 'aduser@miletra.test');" +
        "INSERT INTO tsysroles (roleid, name) VALUES (40, 'Helpdesk client');" +
        "INSERT INTO tsysrolepermissions (roleid, permissionid) VALUES (40, 1), (40, 4208), (40, 17);" +
        "INSERT INTO htblticketstates (ticketstateid, statename, color, isdefault) VALUES (1, 'Closed', '#9e9e9e', 0), (2, 'Open', '#4caf50', 1);" +
        "REPLACE INTO htbltickettypes (tickettypeid, typename, icon) VALUES (1, 'Incident', 'incident.png'), (2, 'Question', 'question.png')");

    public void Dispose() => _site.Dispose();

    private async Task<HttpClient> Admin()
    {
        var admin = _site.Browser();
        Assert.Equal(HttpStatusCode.Redirect, (await ConsoleSite.PostLogin(admin, _site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);
        return admin;
    }

    private async Task<HttpClient> DomainUser()
    {
        using (var admin = await Admin())
        {
            Assert.Contains("\"Error\":false", await (await admin.PostAsync(_site.Url(Users + "?action=addadclients"),
                new FormUrlEncodedContent(new Dictionary<string, string> { ["userSelect"] = "aduser|||MILETRA" }))).Content.ReadAsStringAsync());
            using var conn = new MySqlConnector.MySqlConnection($"Server=127.0.0.1;Port=3306;Database={_site.Database};User ID=miletra;Password=miletra");
            conn.Open();
            var id = new MySqlConnector.MySqlCommand("SELECT userid FROM htblusers WHERE userdomain = 'MILETRA' AND username = 'aduser'", conn).ExecuteScalar();
            await admin.PostAsync(_site.Url($"{Users}?action=selectteams&type=promote&uid={id}"),
                new FormUrlEncodedContent(new Dictionary<string, string> { ["agentrole"] = "40", ["teams"] = "", ["leaders"] = "" }));
        }
        var browser = _site.Browser();
        var login = await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "MILETRA\\aduser", "adpass", "LoginButton");
        Assert.True(login.StatusCode == HttpStatusCode.Redirect, await login.Content.ReadAsStringAsync());
        Assert.EndsWith("Default.aspx", login.Headers.Location!.OriginalString);
        return browser;
    }

    [Fact]
    public async Task The_domain_user_signs_in_and_the_start_page_shows_the_tickets_they_sent_by_state_and_type()
    {
        using var browser = await DomainUser();
        foreach (var (subject, type) in new[] { ("Printer jams", "1"), ("Where is the VPN guide", "2") })
        {
            var saved = await (await browser.PostAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=savenewticket"),
                new MultipartFormDataContent { { new StringContent(subject), "tsubject" }, { new StringContent(type), "ttype" } })).Content.ReadAsStringAsync();
            Assert.Contains("\"Error\":false", saved);
        }
        var start = await browser.GetAsync(_site.Url("helpdesk/Default.aspx"));
        var page = await start.Content.ReadAsStringAsync();
        Assert.True(start.StatusCode == HttpStatusCode.OK, page);
        Assert.Matches(@"My open tickets</a></td>\s*<td>\(2\)", page);
        Assert.Matches(@"My closed tickets</a></td>\s*<td>\(0\)", page);
        Assert.Contains("href=\"/helpdesk/Tickets.aspx?type=1\">Incident&nbsp;(1)", page);
        Assert.Contains("href=\"/helpdesk/Tickets.aspx?type=2\">Question&nbsp;(1)", page);
        // 17 is the deployment permission (the service's upgrade gives it to the Deployment role): the navigation bar's deployment menu
        Assert.Contains("data-cy=\"deployment-button\"", await browser.GetStringAsync(_site.Url("MainMaster/NavBar.aspx")));
    }

    [Fact]
    public async Task A_non_agent_gets_the_knowledge_base_on_the_client_master_with_the_user_menu()
    {
        using (var admin = await Admin())   // the knowledge base options' switch, for users as well as agents
            await admin.PostAsync(_site.Url("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=editsetting&field=kbenabled&type=2"),
                new FormUrlEncodedContent(new Dictionary<string, string> { ["value"] = "{\"kbenabled\":\"on\"}" }));
        using var browser = await DomainUser();
        var kb = await browser.GetAsync(_site.Url("Knowledgebase/Default.aspx"));
        var page = await kb.Content.ReadAsStringAsync();
        Assert.True(kb.StatusCode == HttpStatusCode.OK, page);
        Assert.Contains("/css/Client.master.css.aspx", page);
        Assert.Contains("id=\"menuUsername\"><b>Ada User</b>", page);   // the user's name menu
        Assert.DoesNotContain("class=\"menubox\"", page);                  // main.master's console menus
    }

    [Fact]
    public async Task A_wrong_password_is_refused_by_the_login_page()
    {
        using var browser = _site.Browser();
        var login = await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "MILETRA\\aduser", "wrongpass", "LoginButton");
        Assert.Equal(HttpStatusCode.OK, login.StatusCode);
        Assert.Contains("Invalid login credentials!", await login.Content.ReadAsStringAsync());
        var start = await browser.GetAsync(_site.Url("helpdesk/Default.aspx"));
        Assert.Contains("login.aspx", start.Headers.Location!.OriginalString, StringComparison.OrdinalIgnoreCase);
    }
}
