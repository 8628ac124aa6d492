using System.Net;

namespace WebConsole.Tests;

public class HelpdeskConfigAFixture : IDisposable
{
    // AD users to pick from, two teams, a web role, two credentials and the website's groups (no console form makes these)
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr7", true,
        "INSERT INTO tblADusers (Username, Userdomain, Displayname, Email) VALUES ('jdoe', 'LAB', 'Jane Doe', 'jane@lab.test'), ('bsmith', 'LAB', 'Bob Smith', NULL), ('cgray', 'OTHER', 'Carl Gray', NULL);" +
        "INSERT INTO htblteams (teamid, teamname, color) VALUES (1, 'Service desk', '#ff0000'), (2, 'Network', '#00ff00');" +
        "INSERT INTO tsysroles (roleid, name) VALUES (31, 'Helpdesk agent');" +
        "INSERT INTO tsysCredentials (CredID, Credname, Credtype, Username) VALUES (1, 'Lab windows', 1, 'LAB\\\\admin'), (2, 'Switches', 2, 'netops');" +
        "INSERT INTO tsysWebsiteAdGroups (GroupName, WebsiteAccess, FoundDuringLastScan, UacIssues) VALUES ('LAB\\\\Helpdesk', 1, 1, 0), ('LAB\\\\IT admins', 1, 0, 1), ('LAB\\\\Sales', 0, 1, 0)");
    public void Dispose() => Site.Dispose();
}

/// <summary>Helpdesk configuration A (WR-7) as the built-in admin uses it: the helpdesk users' actions (AD users, making an agent,
/// its teams and activity), the licence overview's key, agent licence, API key and update check actions, the website access
/// groups, the credential edit dialog and the icons. Agent licences and licence keys stay behind the licence check: no valid
/// licence exists, so the tests run the paths the page takes without one.</summary>
public class HelpdeskConfigATests(HelpdeskConfigAFixture fixture) : IClassFixture<HelpdeskConfigAFixture>
{
    private readonly ConsoleSite _site = fixture.Site;
    private const string Users = "configuration/HelpdeskUsers/HelpdeskUsersActions.aspx";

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

    private async Task<string> Post(HttpClient browser, string page, Dictionary<string, string> form) =>
        await Ok(await browser.PostAsync(_site.Url(page), new FormUrlEncodedContent(form)));

    private int Count(string sql)
    {
        using var conn = new MySqlConnector.MySqlConnection($"Server=127.0.0.1;Port=3306;Database={_site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        using var cmd = new MySqlConnector.MySqlCommand(sql, conn);
        return Convert.ToInt32(cmd.ExecuteScalar());
    }

    [Fact]
    public async Task AD_users_become_helpdesk_users_and_one_is_made_an_agent_inactive_without_agent_licences()
    {
        using var browser = await Admin();
        var picker = await Ok(await browser.GetAsync(_site.Url(Users + "?action=addadclients")));
        Assert.Contains("id=\"selectuserfrm\"", picker);
        Assert.Contains("<option value=\"jdoe|||LAB\" title=\"Jane Doe (LAB\\jdoe)\">", picker);
        Assert.Contains("(1-3/3)", picker);
        var found = await Ok(await browser.GetAsync(_site.Url(Users + "?action=showadusers&username=b&page=1&display=250&dom=LAB")));
        Assert.Contains("\"Amount\":1", found);
        Assert.Contains("\"bsmith\",\"LAB\"", found);

        Assert.Contains("\"Error\":true", await Post(browser, Users + "?action=addadclients", new() { ["userSelect"] = "" }));
        Assert.Contains("\"Error\":false", await Post(browser, Users + "?action=addadclients", new() { ["userSelect"] = "jdoe|||LAB,bsmith|||LAB" }));
        var bob = Count("SELECT userid FROM htblusers WHERE username = 'bsmith'");
        Assert.Equal(2, Count("SELECT COUNT(*) FROM htblusers WHERE username IN ('jdoe', 'bsmith')"));

        // "Make agent": the team picker warns that no agent licence is left, offers the teams and the roles, asks for the missing e-mail
        var form = await Ok(await browser.GetAsync(_site.Url($"{Users}?action=selectteams&type=promote&uid={bob}")));
        Assert.Contains("There are no more agent licenses left.", form);
        Assert.Contains("Network</label>", form);
        Assert.Contains(">Helpdesk agent</option>", form);
        Assert.Contains("<input id=\"email\" name=\"email\"", form);
        var picked = await Post(browser, $"{Users}?action=selectteams&type=promote&uid={bob}",
            new() { ["agentrole"] = "31", ["email"] = "bob@lab.test", ["teams"] = "1,2", ["leaders"] = "2" });
        Assert.Contains("\"AddedRows\":[[\"1,2\",\"2\"]]", picked);
        Assert.Equal(1, Count($"SELECT COUNT(*) FROM htblusers WHERE userid = {bob} AND roleid = 31 AND email = 'bob@lab.test'"));

        var made = await Post(browser, $"{Users}?action=changeuserrole&id={bob}&toagent=1", new() { ["teams"] = "1,2", ["leaders"] = "2" });
        Assert.Contains("\"Error\":false,\"Emsg\":\"False\"", made);                 // the page then says: set to inactive (licences)
        Assert.Equal(1, Count($"SELECT COUNT(*) FROM htblagents WHERE userid = {bob} AND active = 0"));
        Assert.Equal(2, Count($"SELECT webroleid FROM htblagentteam WHERE agentid = {bob} AND teamid = 2"));
        Assert.Equal(0, Count($"SELECT webroleid FROM htblagentteam WHERE agentid = {bob} AND teamid = 1"));
        Assert.Contains("This user is already an agent.", await Post(browser, $"{Users}?action=changeuserrole&id={bob}&toagent=1", new() { ["teams"] = "1" }));
        Assert.Contains(">Network, Service desk</a>", await Ok(await browser.GetAsync(_site.Url("configuration/HelpdeskUsers/CurrentUsers.aspx?page=0&function=2"))));
    }

    [Fact]
    public async Task An_agents_teams_and_data_are_changed_teams_are_added_activation_needs_an_agent_licence_and_making_a_user_again_removes_the_agent()
    {
        _site.Sql("INSERT INTO htblusers (userid, username, userdomain, name) VALUES (601, 'ann', 'LAB', 'Ann Agent');" +
                  "INSERT INTO htblagents (userid, active) VALUES (601, 1); INSERT INTO htblagentteam (agentid, teamid, webroleid) VALUES (601, 1, 0)");
        using var browser = await Admin();
        var form = await Ok(await browser.GetAsync(_site.Url(Users + "?action=changeteams&id=601")));
        Assert.Contains("teamselect();", form);
        Assert.Contains("value=\"1\" class=\"team\" style=\"margin-top: 1px;\" checked=\"checked\"", form);
        Assert.DoesNotContain("no more agent licenses", form);

        Assert.Contains("\"AddedRows\":[[\"Network\"]]", await Post(browser, Users + "?action=changeteams&id=601", new() { ["teams"] = "2", ["leaders"] = "2" }));
        Assert.Equal(1, Count("SELECT COUNT(*) FROM htblagentteam WHERE agentid = 601 AND teamid = 2 AND webroleid = 2"));
        Assert.Equal(1, Count("SELECT COUNT(*) FROM htblagentteam WHERE agentid = 601"));
        Assert.Contains("This user is not an agent.", await Post(browser, Users + "?action=changeteams&id=1", new() { ["teams"] = "2" }));

        _site.Sql("INSERT IGNORE INTO htbltickettypes (tickettypeid, typename) VALUES (71, 'Incident'), (72, 'Request')");
        var team = await Post(browser, Users + "?action=addteam", new() { ["teamname"] = "Field service", ["color"] = "#123456", ["typeids"] = "71,72" });
        Assert.Contains("\"Incident, Request\"", team);
        Assert.Contains("background-color: #123456;", team);
        Assert.Equal(2, Count("SELECT COUNT(*) FROM htbltickettypeteams x JOIN htblteams t ON t.teamid = x.teamid WHERE t.teamname = 'Field service'"));
        Assert.Contains("Please enter a team name.", await Post(browser, Users + "?action=addteam", new() { ["teamname"] = " " }));
        Assert.Contains("[[\"Network\",\"#0000ff\"]]", await Post(browser, Users + "?action=teamcolor&id=2", new() { ["color"] = "#0000ff" }));

        Assert.Contains("id=\"displayname\"", await Ok(await browser.GetAsync(_site.Url(Users + "?action=editclientdata&id=601"))));
        Assert.Contains("[[\"Ann Analyst\",\"ann@lab.test\"]]", await Post(browser, Users + "?action=editclientdata&id=601",
            new() { ["displayname"] = "Ann Analyst", ["email"] = "ann@lab.test", ["telephone"] = "555", ["namelock"] = "on" }));
        Assert.Equal(1, Count("SELECT COUNT(*) FROM htblusers WHERE userid = 601 AND name = 'Ann Analyst' AND telephone = '555' AND nameLock = 1 AND emailLock = 0"));
        Assert.Contains("This user does not exist.", await Post(browser, Users + "?action=editclientdata&id=99999", new() { ["displayname"] = "x" }));

        Assert.Contains("\"Emsg\":\"\"", await Post(browser, Users + "?action=agentactivity&id=601&active=0", new()));
        Assert.Equal(0, Count("SELECT active FROM htblagents WHERE userid = 601"));
        Assert.Contains("There are no more agent licenses left.", await Post(browser, Users + "?action=agentactivity&id=601&active=1", new()));
        Assert.Equal(0, Count("SELECT active FROM htblagents WHERE userid = 601"));

        // another agent takes over Ann's teams and notifications (not her activity)
        _site.Sql("INSERT INTO htblusers (userid, username, userdomain, name) VALUES (602, 'cy', 'LAB', 'Cy Copy'); INSERT INTO htblagents (userid, active, emailoncreation) VALUES (602, 0, 0);" +
                  "UPDATE htblagents SET emailoncreation = 1 WHERE userid = 601");
        Assert.Contains("value=\"601\"", await Ok(await browser.GetAsync(_site.Url(Users + "?action=copyfromagent&id=602"))));
        Assert.Contains("Please select an agent.", await Post(browser, Users + "?action=copyfromagent&id=602", new() { ["id"] = "602" }));
        Assert.Contains("\"Error\":false", await Post(browser, Users + "?action=copyfromagent&id=602", new() { ["agentselect"] = "601", ["id"] = "602" }));
        Assert.Equal(1, Count("SELECT COUNT(*) FROM htblagentteam WHERE agentid = 602 AND teamid = 2 AND webroleid = 2"));
        Assert.Equal(1, Count("SELECT COUNT(*) FROM htblagents WHERE userid = 602 AND emailoncreation = 1 AND active = 0"));

        Assert.Contains("\"Error\":false", await Post(browser, Users + "?action=changeuserrole&id=601&toagent=0", new()));
        Assert.Equal(0, Count("SELECT COUNT(*) FROM htblagents WHERE userid = 601"));
        Assert.Equal(0, Count("SELECT COUNT(*) FROM htblagentteam WHERE agentid = 601"));
    }

    [Fact]
    public async Task Team_and_role_names_are_edited_in_their_tables_and_a_deleted_role_leaves_its_users_without_one()
    {
        _site.Sql("INSERT INTO tsysroles (roleid, name) VALUES (41, 'Temp role'); INSERT INTO tsysrolepermissions VALUES (41, 16); INSERT INTO tsysRoleMembers VALUES (41, 'LAB\\\\Temps');" +
                  "INSERT INTO htblteams (teamid, teamname) VALUES (41, 'Old team'); INSERT INTO htblusers (userid, username, userdomain, name, roleid) VALUES (641, 'tim', 'LAB', 'Tim Temp', 41)");
        using var browser = await Admin();
        // as the page's config-table script posts (to the page's own "HelpdeskusersActions.aspx"): the cell's new text as value, the row's other cells
        const string actions = "configuration/HelpdeskUsers/HelpdeskusersActions.aspx";
        Assert.Contains("[[\"Field &amp; desk\"]]", await Post(browser, actions, new() { ["action"] = "tblteams", ["teamid"] = "41", ["value"] = "Field & desk", ["originalvalue"] = "Old team" }));
        Assert.Contains("Please enter a team name.", await Post(browser, actions, new() { ["action"] = "tblteams", ["teamid"] = "41", ["value"] = " " }));
        Assert.Contains("[[\"Temporary\"]]", await Post(browser, actions, new() { ["action"] = "tblpermissions", ["permissionid"] = "41", ["value"] = "Temporary" }));
        Assert.Contains("This item does not exist.", await Post(browser, actions, new() { ["action"] = "tblpermissions", ["permissionid"] = "99", ["value"] = "x" }));
        var page = await Ok(await browser.GetAsync(_site.Url("configuration/HelpdeskUsers/")));
        Assert.Contains(">Field &amp; desk<", page);
        Assert.Contains(">Temporary<", page);

        Assert.Contains("\"Error\":false", await Post(browser, actions, new() { ["action"] = "delpermission", ["name"] = "Temporary", ["permissionid"] = "41" }));
        Assert.Equal(0, Count("SELECT (SELECT COUNT(*) FROM tsysroles WHERE roleid = 41) + (SELECT COUNT(*) FROM tsysrolepermissions WHERE roleid = 41) + " +
                              "(SELECT COUNT(*) FROM tsysRoleMembers WHERE RoleID = 41) + (SELECT COUNT(*) FROM htblusers WHERE roleid = 41)"));
        Assert.Contains("This role does not exist.", await Post(browser, actions, new() { ["action"] = "delpermission", ["permissionid"] = "41" }));
    }

    [Fact]
    public async Task Licence_keys_are_refused_without_being_stored_API_keys_are_added_and_edited_the_update_check_is_stored()
    {
        using var browser = await Admin();
        Assert.Contains("name=\"licensekey\"", await Ok(await browser.GetAsync(_site.Url("configuration/licenseSaveKey.aspx"))));
        Assert.Contains("Please enter a license key.", await Post(browser, "configuration/licenseSaveKey.aspx", new() { ["licensekey"] = "" }));
        Assert.Contains("\"Error\":true", await Post(browser, "configuration/licenseSaveKey.aspx", new() { ["licensekey"] = "ABCD-1234" }));
        Assert.Equal(0, Count("SELECT COUNT(*) FROM SiteConfiguration WHERE licensekey = 'ABCD-1234'"));

        const string licences = "configuration/HelpdeskLicensesActions.aspx";
        Assert.Contains("id=\"licensekey\"", await Ok(await browser.GetAsync(_site.Url(licences + "?action=addagentlicense"))));
        Assert.Contains("This license key could not be validated.", await Post(browser, licences + "?action=addagentlicense", new() { ["licensekey"] = "AGENT-KEY" }));

        Assert.Contains("\"Error\":false", await Post(browser, licences + "?action=addapikey", new() { ["description"] = "Service desk", ["apikey"] = "k-111" }));
        Assert.Contains("\"Error\":false", await Post(browser, licences + "?action=addapikey", new() { ["description"] = "Reporting", ["apikey"] = "k-222" }));
        Assert.Contains("This key is already in use.", await Post(browser, licences + "?action=addapikey", new() { ["description"] = "Again", ["apikey"] = "k-111" }));
        var id = Count("SELECT keyid FROM tsysApiKeys WHERE `key` = 'k-222'");
        Assert.Contains("value=\"Reporting\"", await Ok(await browser.GetAsync(_site.Url($"{licences}?action=editapikey&id={id}"))));
        Assert.Contains("\"Error\":false", await Post(browser, $"{licences}?action=editapikey&id={id}", new() { ["description"] = "Reports", ["apikey"] = "k-333" }));
        Assert.Equal(1, Count("SELECT COUNT(*) FROM tsysApiKeys WHERE description = 'Reports' AND `key` = 'k-333'"));

        const string update = "configuration/updateConfig.aspx?action=update&description=Automatically%20check%20for%20updates%20once%20a%20week&value=";
        await Post(browser, update + "true", new());
        Assert.Equal(1, Count("SELECT updatecheck FROM tsysconfig"));
        Assert.Contains("checked=\"checked\" id=\"doUpdate\"", await Ok(await browser.GetAsync(_site.Url("configuration/Default.aspx"))));
        await Post(browser, update + "maybe", new());
        Assert.Equal(1, Count("SELECT updatecheck FROM tsysconfig"));
        await Post(browser, update + "false", new());
        Assert.Equal(0, Count("SELECT updatecheck FROM tsysconfig"));
    }

    [Fact]
    public async Task Website_access_groups_are_listed_filtered_sorted_and_split_by_access()
    {
        using var browser = await Admin();
        const string groups = "configuration/WebsiteAccessGroups.aspx?includewebsiteaccess=";
        var withAccess = await Ok(await browser.GetAsync(_site.Url(groups + "1")));
        Assert.Contains("1 - 2 of 2 shown", withAccess);
        Assert.True(withAccess.IndexOf("title=\"LAB\\Helpdesk\"") < withAccess.IndexOf("title=\"LAB\\IT admins\""));
        Assert.DoesNotContain("LAB\\Sales", withAccess);
        var descending = await Ok(await browser.GetAsync(_site.Url(groups + "1&sort=1&order=desc&namefilter=&foundfilter=-1&uacfilter=-1&page=0")));
        Assert.True(descending.IndexOf("title=\"LAB\\IT admins\"") < descending.IndexOf("title=\"LAB\\Helpdesk\""));
        var filtered = await Ok(await browser.GetAsync(_site.Url(groups + "1&namefilter=IT&uacfilter=1&page=x")));
        Assert.Contains("title=\"LAB\\IT admins\"", filtered);
        Assert.DoesNotContain("title=\"LAB\\Helpdesk\"", filtered);
        var toAdd = await Ok(await browser.GetAsync(_site.Url(groups + "0")));
        Assert.Contains("title=\"LAB\\Sales\"", toAdd);
        Assert.Contains("id=\"selectedAccesGroups\"", toAdd);
        Assert.Contains("title=\"LAB\\Helpdesk\"", await Ok(await browser.GetAsync(_site.Url("configuration/WebUsers/Default.aspx"))));
    }

    [Fact]
    public async Task Credential_dialog_shows_a_stored_credential_and_icons_are_sent_to_signed_in_users()
    {
        using var browser = await Admin();
        var credential = await Ok(await browser.GetAsync(_site.Url("configuration/EditCredentials.aspx?id=2")));
        Assert.Contains("value=\"Switches\"", credential);
        Assert.Contains("value=\"netops\"", credential);
        Assert.Contains("Type: Snmp", credential);
        Assert.Contains("images/snmp16.png", credential);
        Assert.Contains("value=\"Lab windows\"", await Ok(await browser.GetAsync(_site.Url("configuration/EditCredentials.aspx?id=1"))));
        Assert.Contains("The credential does not exist.", await (await browser.GetAsync(_site.Url("configuration/EditCredentials.aspx?id=99"))).Content.ReadAsStringAsync());

        var icons = Path.Combine(_site.Root, "Website", "helpdesk", "icons");
        Directory.CreateDirectory(icons);
        File.WriteAllBytes(Path.Combine(icons, "bug.png"), [0x89, 0x50, 0x4E, 0x47, 7]);
        var icon = await browser.GetAsync(_site.Url("configuration/GetIcons.aspx?name=bug"));
        Assert.Equal("image/png", icon.Content.Headers.ContentType!.MediaType);
        Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47, 7 }, await icon.Content.ReadAsByteArrayAsync());
        Assert.NotEqual(HttpStatusCode.OK, (await browser.GetAsync(_site.Url("configuration/GetIcons.aspx?name=nothere"))).StatusCode);
        using var anonymous = _site.Browser();
        Assert.Equal(HttpStatusCode.Found, (await anonymous.GetAsync(_site.Url("configuration/GetIcons.aspx?name=bug"))).StatusCode);
    }
}
