using System.Text.RegularExpressions;

namespace WebConsole.Tests;

/// <summary>wmi-core: the Windows hardware tab's core sections (services, updates, autoruns, groups, users in groups, disk partitions)
/// over rows in the values the WMI scan of the stand-in computer WINLAB05 saves (PrineMex WindowsCoreSectionsTests), on a database of
/// their own.</summary>
public class AssetHardwareWindowsCoreFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_wta_webconsole", true);

    public AssetHardwareWindowsCoreFixture()
    {
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Lastseen) VALUES (53, 'WINLAB05', 'WINLAB05', -1, NOW());" +
                 "INSERT INTO tblservicesuni (ServiceuniqueID, hash, Caption, Name, Pathname, Startname) VALUES (7, 'h1', 'Print Spooler', 'Spooler', 'C:\\\\Windows\\\\System32\\\\spoolsv.exe', 'LocalSystem');" +
                 "INSERT INTO tblServices (AssetID, Acceptpause, Acceptstop, Desktopinteract, Started, StartID, StateID, ServiceuniqueID) VALUES (53, 0, 1, 1, 1, 3, 4, 7);" +
                 "INSERT INTO tblQuickFixEngineeringUni (QFEID, hash, Description, FixComments, HotFixID, ServicePackInEffect) VALUES (4, 'h2', 'Security Update', '', 'KB5034441', '');" +
                 "INSERT INTO tblQuickFixEngineeringInstalledBy (installedbyID, installedby) VALUES (2, 'NT AUTHORITY\\\\SYSTEM');" +
                 "INSERT INTO tblQuickFixEngineering (AssetID, QFEID, InstalledbyID, InstalledOn) VALUES (53, 4, 2, '01/10/2024 00:00:00');" +
                 "INSERT INTO tblautorununi (AutorunUNI, Caption, Command) VALUES (3, 'SecurityHealth', '%windir%\\\\system32\\\\SecurityHealthSystray.exe');" +
                 "INSERT INTO tblautorunloc (LocationID, Location) VALUES (5, 'HKLM\\\\SOFTWARE\\\\Microsoft\\\\Windows\\\\CurrentVersion\\\\Run');" +
                 "INSERT INTO tblAutorun (AssetID, AutorunUNI, LocationID) VALUES (53, 3, 5);" +
                 "INSERT INTO tblgroupuni (groupid, sid, name) VALUES (6, 'S-1-5-32-544', 'Administrators');" +
                 "INSERT INTO tblGroups (AssetID, GroupID) VALUES (53, 6);" +
                 "INSERT INTO tblUsersInGroup (AssetID, Admingroup, Groupname, Domainname, Username, Accounttype) VALUES (53, 1, 'Administrators', 'WINLAB05', 'labadmin', 'UserAccount');" +
                 "INSERT INTO tblDiskPartition (AssetID, BlockSize, Bootable, BootPartition, DiskIndex, `Index`, NumberOfBlocks, PrimaryPartition, Size, StartingOffset, Type) " +
                 "VALUES (53, 512, 1, 1, 0, 0, 204800, 1, 104857600, 1048576, 'GPT: System');" +
                 // what a rescan's tracker wrote: the update removed, a member added
                 "INSERT INTO tblQuickFixEngineeringhist (AssetID, QFEID, InstalledbyID, Action, Lastchanged) VALUES (53, 4, 2, 2, NOW() - INTERVAL 1 DAY);" +
                 "INSERT INTO tblUsersInGrouphist (AssetID, Admingroup, Groupname, Domainname, Username, Action) VALUES (53, 1, 'Administrators', 'WINLAB05', 'labuser', 1)");
    }

    public async Task<HttpClient> Admin()
    {
        var browser = Site.Browser();
        await ConsoleSite.PostLogin(browser, Site.Url("login.aspx"), "", "", "defaultuser");
        return browser;
    }

    public void Dispose() => Site.Dispose();
}

public class AssetHardwareWindowsCoreTests(AssetHardwareWindowsCoreFixture fx) : IClassFixture<AssetHardwareWindowsCoreFixture>
{
    private static string Text(string html) => Regex.Replace(System.Net.WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", " ")), @"\s+", " ");

    [Fact]
    public async Task WindowsHardwareTabShowsTheCoreSectionsTheWmiScanSaved()
    {
        using var admin = await fx.Admin();
        foreach (var (query, shown) in new[]
                 {
                     ("maindet=windows&cfgname=services&subdet=services",
                      "Caption Name Path Start name Start mode State Print Spooler Spooler C:\\Windows\\System32\\spoolsv.exe LocalSystem Auto Running"),
                     ("maindet=windows&cfgname=quickfix&subdet=quickfix",
                      "Hotfix ID Description Installed by Installed on KB5034441 Security Update NT AUTHORITY\\SYSTEM 01/10/2024 00:00:00"),
                     ("maindet=windows&cfgname=autorun&subdet=autorun",
                      "Caption Command Location SecurityHealth %windir%\\system32\\SecurityHealthSystray.exe HKLM\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run"),
                     ("maindet=userinfo&cfgname=groups&subdet=groups", "Group SID Administrators S-1-5-32-544"),
                     ("maindet=userinfo&cfgname=usersingroup&subdet=useringroups",
                      "Group Domain User Account type Admin group Administrators WINLAB05 labadmin UserAccount Yes"),
                     ("maindet=hardware&cfgname=Diskpartition&subdet=Diskpartition&long=1",
                      "Index: 0 DiskIndex: 0 Type: GPT: System Size: 104857600 BlockSize: 512 NumberOfBlocks: 204800 StartingOffset: 1048576 Bootable: True"),
                 })
        {
            var response = await admin.GetAsync(fx.Site.Url($"hardware.aspx?AssetID=53&{query}"));
            Assert.Equal(200, (int)response.StatusCode);
            Assert.Contains(shown, Text(await response.Content.ReadAsStringAsync()));
        }
    }

    [Fact]
    public async Task HistoryTabShowsWhatARescanAddedAndRemoved()
    {
        using var admin = await fx.Admin();
        var html = await (await admin.GetAsync(fx.Site.Url("hist.aspx?AssetID=53"))).Content.ReadAsStringAsync();
        var text = Text(html);
        Assert.Contains("WINLAB05\\labuser", text);
        Assert.Contains("KB5034441", text);
        Assert.True(text.IndexOf("labuser") < text.IndexOf("KB5034441"), text);   // newest first
    }
}
