using System.Text.RegularExpressions;

namespace WebConsole.Tests;

/// <summary>The user page (user.aspx) with its navigation and tabs on users of its own: an Active Directory user with
/// helpdesk data, groups, logons, a manager and a subordinate; a local account of a scanned computer.</summary>
public class UserPagesFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_users", true);

    public UserPagesFixture()
    {
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Domain, OScode, Description, Lastseen) VALUES " +
                 "(1, 'WS-ALPHA', 'CORP\\\\WS-ALPHA', -1, 'CORP', '10.0.19045', 'Alice desk', NOW()), (2, 'MAC-1', 'MAC-1', 13, NULL, NULL, NULL, NOW())");
        Site.Sql("INSERT INTO tblADusers (Username, Userdomain, Displayname, Email, ADObjectId, UPN, OU, Enabled, Firstname, Title, Department, Telephone, City, " +
                 "PostalAddress, ManagerADObjectId, LastChanged, PwdLastSet, PwdNeverExpires) VALUES " +
                 "('asmith', 'CORP', 'Alice Smith', 'asmith@corp.example', 7, 'asmith@corp.example', 'OU=Staff,DC=corp', 0, 'Alice', 'Engineer', 'Research', '+32 9 111', 'Ghent', 'Main street 1', 8, NOW(), NOW(), 1), " +
                 "('bboss', 'CORP', 'Bob Boss', NULL, 8, NULL, NULL, 1, NULL, 'Manager', NULL, NULL, NULL, NULL, 7, NOW(), NULL, 0)");
        Site.Sql("INSERT INTO tblADUserProperties (Username, Userdomain, TypeId, Value) VALUES ('asmith', 'CORP', 1, '+32 9 222'), ('asmith', 'CORP', 101, 'cost-center-42')");
        Site.Sql("INSERT INTO tblADObjects (ADObjectID, Name, Description) VALUES (20, 'Engineers', 'All engineers'); INSERT INTO tblADGroups (ADObjectID, GroupType) VALUES (20, 'Security')");
        Site.Sql("INSERT INTO tblADMembership (ParentAdObjectID, ChildAdObjectID) VALUES (20, 7)");
        Site.Sql("INSERT INTO tblCPlogoninfo (AssetID, Domain, Username, logontime) VALUES (1, 'CORP', 'asmith', NOW())");
        Site.Sql("INSERT INTO tblMacUserLogon (AssetId, Name, LogonTime) VALUES (2, 'CORP\\\\asmith', NOW()), (2, 'CORP\\\\other', NOW())");
        Site.Sql("INSERT INTO tblUsers (AssetID, Name, Fullname, SID, Status, BuildInAdmin, Disabled) VALUES (1, 'localadmin', 'Local Admin', 'S-1-5-21-9-500', 'OK', 1, 0)");
        Site.Sql("INSERT INTO htblusers (userid, username, userdomain, name, email, company) VALUES (50, 'asmith', 'CORP', 'Alice Smith', 'asmith@corp.example', 'Contoso')");
        Site.Sql("INSERT INTO tsysAssetRelationTypes (RelationTypeID, Name, IsUserRelation) VALUES (5, 'Primary user', 1)");
        Site.Sql("INSERT INTO tblAssetUserRelations (AssetID, Type, ADObjectID, Comments) VALUES (2, 5, 20, 'pool mac')");
        Site.Sql("INSERT INTO tsysUserActions (Description, icon, Advanced) VALUES ('Reset password', 'key.png', 0), ('Remote shell', 'shell.png', 1)");
    }

    public async Task<HttpClient> Admin()
    {
        var browser = Site.Browser();
        await ConsoleSite.PostLogin(browser, Site.Url("login.aspx"), "", "", "defaultuser");
        return browser;
    }

    public void Dispose() => Site.Dispose();
}

public class UserPagesTests(UserPagesFixture fx) : IClassFixture<UserPagesFixture>
{
    private static string Text(string html) => Regex.Replace(Regex.Replace(html, "<[^>]*>", " "), @"\s+", " ");

    [Fact]
    public async Task PictureUploadDialogCarriesTheSessionsFormToken()
    {
        using var admin = await fx.Admin();
        var response = await admin.GetAsync(fx.Site.Url("UserActions.aspx?action=imgupload&username=asmith&userdomain=CORP"));
        Assert.Equal(200, (int)response.StatusCode);
        Assert.Contains("id=\"csrftoken\"", await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task AdUserPageShowsEverySourceTabAndTheNavigationActions()
    {
        using var admin = await fx.Admin();
        var response = await admin.GetAsync(fx.Site.Url("user.aspx?username=asmith&userdomain=CORP"));
        var page = Text(await response.Content.ReadAsStringAsync());
        Assert.Equal(200, (int)response.StatusCode);
        // navigation (basic and advanced actions), header, General (groups, Windows and Mac logons), helpdesk, address, phones
        // (the first number and the extra one), organization with manager and subordinate, audit, extension attributes
        foreach (var expected in new[] { "Reset password", "Remote shell", "Disabled in AD", "Engineers", "WS-ALPHA", "MAC-1", "Contoso", "Main street 1",
                                         "+32 9 111", "+32 9 222", "Research", "Direct manager", "Bob Boss", "Password never expires", "cost-center-42",
                                         "Primary user Group" })
            Assert.Contains(expected, page);
        // the Mac logons are this user's only (the page's T-SQL joins domain and name with +); MAC-1 shows once more as related to the user's group
        Assert.Equal(2, Regex.Matches(page, "MAC-1").Count);
    }

    [Fact]
    public async Task ChromeOsComputersOfTheUsersMailStayBehindTheLicenceCheck()
    {
        fx.Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Lastseen) VALUES (3, 'CHROMEBOOK-3', 'CHROMEBOOK-3', 100, NOW());" +
                    "INSERT INTO tblChromeOs (AssetID, AnnotatedUser, OsVersion, Status) VALUES (3, 'ASmith@corp.example', '120.0.6099', 'ACTIVE')");
        try
        {
            using var admin = await fx.Admin();
            // the General tab runs User/Tabs/SubPages/LastChromeOs.aspx with the user's mail: the device is counted, but no key can be
            // validated here, so its rows give way to the feature notice
            var general = Text(await admin.GetStringAsync(fx.Site.Url("User/Tabs/OnPremisesAd/General.aspx?username=asmith&userdomain=CORP")));
            Assert.Contains("Chrome OS computers logged onto - 1 items found", general);
            Assert.Contains("You're missing out", general);
            Assert.DoesNotContain("CHROMEBOOK-3", general);
            // a user without a mail address: no Chrome OS section
            Assert.DoesNotContain("Chrome OS computers", Text(await admin.GetStringAsync(fx.Site.Url("User/Tabs/OnPremisesAd/General.aspx?username=bboss&userdomain=CORP"))));
        }
        finally
        {
            fx.Site.Sql("DELETE FROM tblChromeOs; DELETE FROM tblAssets WHERE AssetID = 3");
        }
    }

    [Fact]
    public async Task LocalAccountOfAScannedComputerIsShownFromItsComputer()
    {
        using var admin = await fx.Admin();
        var page = Text(await admin.GetStringAsync(fx.Site.Url("user.aspx?username=localadmin&userdomain=WS-ALPHA")));
        Assert.Contains("Local Admin", page);
        Assert.Contains("S-1-5-21-9-500", page);
        Assert.DoesNotContain("Disabled in AD", page);
    }

    [Fact]
    public async Task WithoutAUserThePageSaysSoAndRunsNoTabs()
    {
        using var admin = await fx.Admin();
        var page = Text(await admin.GetStringAsync(fx.Site.Url("user.aspx")));
        Assert.Contains("Missing username", page);
        Assert.DoesNotContain("Basic actions", page);
    }

    [Fact]
    public async Task EditModeOffersSaveAndFormFields()
    {
        using var admin = await fx.Admin();
        var html = await admin.GetStringAsync(fx.Site.Url("user.aspx?username=asmith&userdomain=CORP&edit=1"));
        Assert.Contains("id=\"saveUserChanges\"", html);
        Assert.Contains("id=\"deleteuser\"", html);
        Assert.Contains("id=\"name\" name=\"name\" value=\"Alice Smith\"", html);
    }

    [Fact]
    public async Task UserAndHelpdeskUserPagesSaveTheirHelpdeskFields()   // the Save links' posts: the page's whole form
    {
        using var admin = await fx.Admin();
        async Task<string> Save(string query, params (string, string)[] form) => await (await admin.PostAsync(fx.Site.Url("UserActions.aspx?action=" + query),
            new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))))).Content.ReadAsStringAsync();
        string Row()
        {
            using var conn = new MySqlConnector.MySqlConnection($"Server=127.0.0.1;Port=3306;Database={fx.Site.Database};User ID=miletra;Password=miletra");
            conn.Open();
            return Convert.ToString(new MySqlConnector.MySqlCommand("SELECT CONCAT_WS(',', userid, name, nameLock, company, companyLock, info) FROM htblusers WHERE username = 'cjones'", conn).ExecuteScalar()) ?? "";
        }
        Assert.Contains("\"Error\":false", await Save("saveuser&username=cjones&userdomain=CORP", ("name", "Carl"), ("makehd", "0")));
        Assert.Equal("", Row());                                                                 // not made a helpdesk user
        await Save("saveuser&username=cjones&userdomain=CORP", ("name", "Carl Jones"), ("namelock", "on"), ("company", "Fabrikam"), ("makehd", "1"), ("delimg", "0"));
        var uid = Row().Split(',')[0];
        Assert.Equal(uid + ",Carl Jones,1,Fabrikam,0,", Row());
        Assert.Contains("\"Error\":false", await Save("savehduser&uid=" + uid + "&picture=0", ("company", "Northwind"), ("info", "VIP"), ("delimg", "1")));
        Assert.Equal(uid + ",Carl Jones,1,Northwind,0,VIP", Row());                              // no name box: the name stays
        Assert.Contains("This user does not exist.", await Save("savehduser&uid=999", ("company", "X")));
    }
}
