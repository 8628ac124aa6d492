using System.Text.RegularExpressions;

namespace WebConsole.Tests;

/// <summary>WR-2: the asset page's Mac hardware, VMware guest and Exchange server pages and the user page's Entra ID tabs, on assets and users
/// of their own: a Mac with logons, an Entra ID user with a group.</summary>
public class AssetConfigTabsFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr2", true);

    public AssetConfigTabsFixture()
    {
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Lastseen) VALUES (10, 'Floor one', 'Floor one', 66, NULL)");
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Lastseen, LocationAssetId) VALUES (11, 'MAC-7', 'MAC-7', 116, NOW(), 10)");
        Site.Sql("INSERT INTO tblMacUserLogon (AssetId, Name, LogonTime) VALUES (11, 'CORP\\\\jdoe', NOW()), (11, 'CORP\\\\asmith', NOW())");
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Lastseen) VALUES (12, 'VM-1', 'VM-1', -1, NOW())");
        Site.Sql("INSERT INTO tblVmwareGuest (AssetID, GuestFullName, MemorySizeMb, ToolsRunningStatus) VALUES (12, 'Debian 12 (64-bit)', 4096, 'guestToolsRunning')");
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Lastseen) VALUES (13, 'EXCH-1', 'EXCH-1', -1, NOW())");
        Site.Sql("INSERT INTO tblExchangeServer (AssetID, Edition, GroupCount, MailboxCount) VALUES (13, 'Standard', 4, 17)");
        Site.Sql("INSERT INTO tsysLastscan (AssetID, CFGcode, Lasttime, Scantime) VALUES (13, 82, NOW(), 3.456)");
        Site.Sql("INSERT INTO TsysWaittime (CFGCode, CFGname, Waitdays, Mode) VALUES (82, 'EXCHANGE', 0, 1)");
        Site.Sql("INSERT INTO tblAzureAdUser (Id, DisplayName, UserPrincipalName, GivenName, Surname, Mail, OtherMails, City, PostalCode, StreetAddress, " +
                 "BusinessPhones, MobilePhone, CreatedDateTime, LastChanged) VALUES ('11111111-1111-1111-1111-111111111111', 'Jane Doe', 'jdoe@corp.example', " +
                 "'Jane', 'Doe', 'jdoe@corp.example', 'jane@home.example,j.doe@other.example', 'Ghent', '9000', 'Dock street 5', '+32 9 333,+32 9 444', " +
                 "'+32 470 1', NOW(), NOW())");
        Site.Sql("INSERT INTO tblAzureAdGroup (Id, DisplayName, Description) VALUES ('22222222-2222-2222-2222-222222222222', 'Cloud admins', 'Tenant admins')");
        Site.Sql("INSERT INTO tblAzureAdGroupMember (GroupId, UserId) VALUES ('22222222-2222-2222-2222-222222222222', '11111111-1111-1111-1111-111111111111')");
    }

    public async Task<HttpClient> Admin()
    {
        var browser = Site.Browser();
        await ConsoleSite.PostLogin(browser, Site.Url("login.aspx"), "", "", "defaultuser");
        return browser;
    }

    public void Dispose() => Site.Dispose();
}

public class AssetConfigTabsTests(AssetConfigTabsFixture fx) : IClassFixture<AssetConfigTabsFixture>
{
    private static string Text(string html) => Regex.Replace(Regex.Replace(html, "<[^>]*>", " "), @"\s+", " ");

    [Fact]
    public async Task MacHardwareTabListsTheRowsOfTheChosenSection()
    {
        using var admin = await fx.Admin();
        var response = await admin.GetAsync(fx.Site.Url("hardwaremac.aspx?AssetID=11&maindet=applemac&subdet=LogonInfo&long=1"));
        var page = Text(await response.Content.ReadAsStringAsync());
        Assert.Equal(200, (int)response.StatusCode);
        Assert.Contains("CORP\\jdoe", page);
        Assert.Contains("CORP\\asmith", page);
        // a section without rows
        var empty = Text(await admin.GetStringAsync(fx.Site.Url("hardwaremac.aspx?AssetID=11&maindet=applemac&subdet=Network")));
        Assert.Contains("No information found", empty);
    }

    [Fact]
    public async Task VmwareGuestTabStaysBehindTheLicenceCheck()
    {
        using var admin = await fx.Admin();
        var response = await admin.GetAsync(fx.Site.Url("configvmwareguest.aspx?AssetID=12"));
        var page = Text(await response.Content.ReadAsStringAsync());
        Assert.Equal(200, (int)response.StatusCode);
        Assert.Contains("VM-1", page);
        Assert.Contains("You're missing out", page);
        Assert.DoesNotContain("Debian 12", page);
    }

    [Fact]
    public async Task ExchangeServerPageCountsItsItemsAndTellsItsScanState()
    {
        using var admin = await fx.Admin();
        var page = Text(await admin.GetStringAsync(fx.Site.Url("AssetExchange.aspx?AssetID=13&maindet=exchange&subdet=server")));
        Assert.Contains("Groups (4)", page);
        Assert.Contains("Mailboxes (17)", page);
        Assert.Contains("took 3.46 seconds", page);
        Assert.Contains("item is disabled from scanning", page);
        // an asset that is no Exchange server: no tabs
        var other = Text(await admin.GetStringAsync(fx.Site.Url("AssetExchange.aspx?AssetID=12")));
        Assert.DoesNotContain("Mailboxes (", other);
    }

    [Fact]
    public async Task EntraIdTabsShowTheScannedUserOfTheUpn()
    {
        using var admin = await fx.Admin();
        // the general tab stays behind the licence check: no key can be validated here, so it shows the feature notice only
        var general = Text(await admin.GetStringAsync(fx.Site.Url("User/Tabs/AzureAd/General.aspx?upn=jdoe%40corp.example")));
        Assert.Contains("You're missing out", general);
        Assert.DoesNotContain("Cloud admins", general);
        var address = Text(await admin.GetStringAsync(fx.Site.Url("User/Tabs/AzureAd/Address.aspx?upn=jdoe%40corp.example")));
        Assert.Contains("Dock street 5", address);
        Assert.Contains("9000", address);
        var phones = Text(await admin.GetStringAsync(fx.Site.Url("User/Tabs/AzureAd/Phones.aspx?upn=jdoe%40corp.example")));
        Assert.Contains("+32 9 444", phones);
        Assert.Contains("+32 470 1", phones);
        // a upn nobody has: only the empty tab
        var none = Text(await admin.GetStringAsync(fx.Site.Url("User/Tabs/AzureAd/Address.aspx?upn=nobody%40corp.example")));
        Assert.DoesNotContain("Street:", none);
    }
}
