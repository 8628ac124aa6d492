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
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Lastseen, LocationAssetId) VALUES (11, 'MAC-7', 'MAC-7', 13, NOW(), 10)");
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
        // WR-2b: a Windows computer with keyboards and local accounts, a Linux computer with sound cards and AIX vital product data,
        // the Entra ID user's scans, the same upn on the Exchange server and in Microsoft 365
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Lastseen, Version) VALUES (20, 'WIN-20', 'WIN-20', -1, NOW(), '10.0.19045')");
        Site.Sql("INSERT INTO tblKeyboard (AssetID, Layout, Description, LastChanged) VALUES (20, '00000813', 'Standard PS/2 Keyboard', NOW()), (20, '00000409', 'USB keyboard', NOW())");
        Site.Sql("INSERT INTO tblKeyboardLayout (Identifier, DisplayName, Variant, FileName) VALUES ('00000813', 'Belgian (Period)', 'Period', 'kbdbe.dll')");
        Site.Sql("INSERT INTO tblUsers (AssetID, Name, Fullname, Status) VALUES (20, 'Administrator', 'Built-in admin', 'OK'), (20, 'kiosk', 'Kiosk account', 'Degraded')");
        Site.Sql("INSERT INTO TsysWaittime (CFGCode, CFGname, Waitdays, Mode) VALUES (5, 'Keyboard', 7, 0)");
        Site.Sql("INSERT INTO tsysLastscan (AssetID, CFGcode, Lasttime, Scantime) VALUES (20, 5, NOW(), 1.25)");
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Lastseen) VALUES (21, 'LNX-21', 'LNX-21', 11, NOW())");
        Site.Sql("INSERT INTO tblAssetCustom (AssetID) VALUES (20), (21)");
        Site.Sql("INSERT INTO tblLinuxSoundCards (AssetID, Card, Vendor, Lastchanged) VALUES (21, 'HDA Intel PCH', 'Intel Corporation', NOW()), (21, 'HDMI audio', 'NVIDIA', NOW())");
        Site.Sql("INSERT INTO tblAixVitalProductData (AssetId, Name, SerialNumber) VALUES (21, 'sys0', 'SN-AIX-1'), (21, 'ent0', 'SN-AIX-2')");
        Site.Sql("INSERT INTO tblSoftwareUni (SoftID, softwareName, SoftwarePublisher, Approved) VALUES (501, 'openssh-server', 'Debian', 1), (502, 'org.gimp.GIMP', 'GIMP', 2)");
        Site.Sql("INSERT INTO tblLinuxSoftware (AssetID, SoftwareUniID, Version, Architecture, Type) VALUES (21, 501, '1:9.2p1-2', 'amd64', 2), (21, 502, '2.10.36', 'x86_64', 3)");
        Site.Sql("INSERT INTO tblAzureAdUserScan (AzureId, ScanDate, RowsChanged, ScanDuration, AzureAdStatus) VALUES " +
                 "('11111111-1111-1111-1111-111111111111', UTC_TIMESTAMP() - INTERVAL 2 DAY, 3, 2500, 1), ('11111111-1111-1111-1111-111111111111', UTC_TIMESTAMP() - INTERVAL 1 HOUR, 0, 1200, 2)");
        Site.Sql("INSERT INTO tblExchangeUser (ServerId, Domain, DisplayName, UserPrincipalName) SELECT ServerId, 'CORP', 'Jane Doe', 'jdoe@corp.example' FROM tblExchangeServer WHERE AssetID = 13");
        Site.Sql("INSERT INTO tblO365Organization (TenantId, DisplayName) VALUES ('33333333-3333-3333-3333-333333333333', 'Corp')");
        Site.Sql("INSERT INTO tblO365User (TenantId, UserPrincipalName, DisplayName) VALUES ('33333333-3333-3333-3333-333333333333', 'jdoe@corp.example', 'Jane Doe')");
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Lastseen) VALUES (22, 'XEN-POOL', 'XEN-POOL', -1, NOW())");
        Site.Sql("INSERT INTO tblCitrixPool (AssetId, Name, Description) VALUES (22, 'pool-a', 'Lab pool')");
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Lastseen) VALUES (23, 'XEN-VM', 'XEN-VM', -1, NOW())");
        Site.Sql("INSERT INTO tblCitrixGuest (AssetId, NameLabel, PowerState, OsName) VALUES (23, 'web-01', 'Running', 'Debian 12')");
        Site.Sql("INSERT INTO tsysCitrixGuestExtraInfoTypes (InfoTypeId, Name, Icon16, IsDictionary) VALUES (1, 'Platform', 'platform16.png', 1), (2, 'Tags', 'tag16.png', 0)");
        Site.Sql("INSERT INTO tblCitrixGuestExtraInfo (GuestId, InfoTypeId, `Key`, Value) VALUES (1, 1, 'viridian', 'true')");
        // WR-2c: the Windows computer's programs (a desktop program, a Store app, an antivirus program), licence key, antivirus product,
        // feature and two reliability records of one update and one of no update; an ESXi host with its product info
        Site.Sql("INSERT INTO tblSoftwareUni (SoftID, softwareName, SoftwarePublisher, Approved) VALUES (601, '7-Zip 23.01', 'Igor Pavlov', 1), (602, 'Microsoft.WindowsCalculator', 'Microsoft', 0), (603, 'ESET Endpoint Antivirus', 'ESET', 1)");
        Site.Sql("INSERT INTO tblSoftware (AssetID, softID, softwareVersion, Is32Bit, MsStore, MSI, LastChanged) VALUES (20, 601, '23.01', 0, 0, 1, NOW()), (20, 602, '11.2311', NULL, 1, 0, NOW()), (20, 603, '10.1', 1, 0, 1, NOW())");
        Site.Sql("INSERT INTO tblSerialnumber (AssetID, Product, ProductID, ProductKey, LastChanged) VALUES (20, 'Microsoft Office Professional Plus 2019', '00405-10000-00000-AA000', 'XXXXX-XXXXX-XXXXX-XXXXX-T83GX', NOW())");
        Site.Sql("INSERT INTO tblAntivirus (AssetID, DisplayName, LastChanged) VALUES (20, 'Windows Defender', NOW())");
        Site.Sql("INSERT INTO tblFeatureUni (featuniid, featureName, featureCaption) VALUES (701, 'TelnetClient', 'Telnet Client')");
        Site.Sql("INSERT INTO tblFeature (AssetID, featuniid, Lastchanged) VALUES (20, 701, NOW())");
        Site.Sql("INSERT INTO tblReliabilityRecordUni (ReliabilityRecordUniId, EventIdentifier, ProductName, SourceName, Hash) VALUES " +
                 "(801, 19, '2024-01 Cumulative Update for Windows 10 (KB5034122)', 'Microsoft-Windows-WindowsUpdateClient', 'h1'), (802, 1000, 'explorer.exe', 'Application Error', 'h2')");
        Site.Sql("INSERT INTO tblReliabilityRecord (AssetId, ReliabilityRecordUniId, `User`, TimeGenerated) VALUES " +
                 "(20, 801, 'NT AUTHORITY\\\\SYSTEM', '2024-01-10 03:00:00'), (20, 801, 'NT AUTHORITY\\\\SYSTEM', '2024-01-12 03:00:00'), (20, 802, 'CORP\\\\jdoe', '2024-01-11 09:00:00')");
        Site.Sql("INSERT INTO tblLinuxProcessors (AssetID, Socket, Family, Manufacturer, CurrentSpeed) VALUES (21, 'CPU0', 'Xeon', 'Intel(R) Corporation', '2400 MHz'), (21, 'CPU1', 'Xeon', 'Intel(R) Corporation', '2400 MHz')");
        Site.Sql("INSERT INTO tblLinuxBios (AssetID, Vendor, Version, ReleaseDate) VALUES (21, 'SeaBIOS', '1.16.2-debian', '04/01/2014')");
        Site.Sql("INSERT INTO tblLinuxSystem (AssetID, NetworkNodeHostname, KernelName, KernelRelease, Lastchanged) VALUES (21, 'lnx-21', 'Linux', '6.1.0-18-amd64', NOW())");
        Site.Sql("INSERT INTO tsysPackages (PackageID, PackageName) VALUES (900, 'Install 7-Zip')");
        Site.Sql("INSERT INTO tsysPackageLogs (AssetID, PackageID, TypeID, Success, Errorcode, Errormessage, LastStepID, Servername, Version, Executor, Added) VALUES " +
                 "(20, 900, 1, 0, 1603, 'Step 2 failed: msiexec returned 1603', 2, 'SCANSRV', '1.0.2', 'admin', '2024-02-01 10:00:00'), " +
                 "(20, 900, 1, 1, 0, 'Deployment finished', 3, 'SCANSRV', '1.0.2', 'schedule', '2024-02-02 10:00:00')");
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Lastseen) VALUES (24, 'ESX-1', 'ESX-1', -1, NOW())");
        Site.Sql("INSERT INTO tblVmwareInfo (VmwareID, AssetID, Hostname, Version) VALUES (31, 24, 'esx-1.corp.example', '8.0.2')");
        Site.Sql("INSERT INTO tblVmwareProductInfo (HostID, Name, FullName) VALUES (31, 'VMware ESXi', 'VMware ESXi 8.0.2 build-22380479')");
        // WR-2d: the Linux computer's file systems and physical processors as its scan saves them
        Site.Sql("UPDATE tblAssets SET Processor = 'Intel(R) Xeon(R) Silver 4210R CPU @ 2.40GHz', NrProcessors = 2 WHERE AssetID = 21");
        Site.Sql("INSERT INTO tblLinuxHardDisks (AssetID, Filesystem, Size, Used, Available, Percentage, MountedOn) VALUES " +
                 "(21, '/dev/sda1', '51200', '20480', '30720', '40%', '/'), (21, '/dev/sdb1', '102400', '10240', '92160', '10%', '/srv')");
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

    [Fact]
    public async Task WindowsHardwareTabListsTheSectionsRowsWithTheKeyboardLayout()
    {
        using var admin = await fx.Admin();
        var keyboards = Text(await admin.GetStringAsync(fx.Site.Url("hardware.aspx?AssetID=20&maindet=devices&cfgname=Keyboard&subdet=Keyboard&long=1")));
        Assert.Contains("took 1.25 seconds, waittime is 7 days , 2 entries", keyboards);
        Assert.Contains("Standard PS/2 Keyboard", keyboards);
        Assert.Contains("USB keyboard", keyboards);
        Assert.Contains("Belgian (Period)", keyboards);   // the layout the page looks up for a known identifier only
        Assert.Single(Regex.Matches(keyboards, "Layout name:"));
        var users = Text(await admin.GetStringAsync(fx.Site.Url("hardware.aspx?AssetID=20&maindet=userinfo&cfgname=users&subdet=users")));
        Assert.Contains("Administrator Built-in admin OK", users);
        Assert.Contains("kiosk Kiosk account Degraded", users);
        // a section name that is no plain name, and a section without a procedure: no rows, no error
        foreach (var subdet in new[] { "Keyboard%27%3Bx", "Bios" })
        {
            var response = await admin.GetAsync(fx.Site.Url($"hardware.aspx?AssetID=20&maindet=hardware&subdet={subdet}&long=1"));
            Assert.Equal(200, (int)response.StatusCode);
            Assert.Contains("No information found", Text(await response.Content.ReadAsStringAsync()));
        }
    }

    [Fact]
    public async Task LinuxHardwareAndSoftwareTabsListTheSectionsRowsAndVitalProductDataOfAixOnly()
    {
        using var admin = await fx.Admin();
        var sound = Text(await admin.GetStringAsync(fx.Site.Url("hardwarelinux.aspx?AssetID=21&maindet=hardware&subdet=Sound&long=0")));
        Assert.Contains("HDA Intel PCH Intel Corporation", sound);
        Assert.Contains("HDMI audio NVIDIA", sound);
        var vpd = Text(await admin.GetStringAsync(fx.Site.Url("hardwarelinux.aspx?AssetID=21&maindet=hardware&subdet=VitalProductData")));
        Assert.Contains("sys0 SN-AIX-1", vpd);
        Assert.Contains("ent0 SN-AIX-2", vpd);
        // another asset has none: the page says vital product data is AIX's; a section name with other characters reads nothing
        Assert.Contains("only available for AIX", Text(await admin.GetStringAsync(fx.Site.Url("hardwarelinux.aspx?AssetID=20&maindet=hardware&subdet=VitalProductData"))));
        Assert.Contains("No information found", Text(await admin.GetStringAsync(fx.Site.Url("hardwarelinux.aspx?AssetID=21&maindet=hardware&subdet=Sound;x"))));
        // the software tab: all packages, one kind, and a filter it doesn't know (then no filter)
        var software = Text(await admin.GetStringAsync(fx.Site.Url("softlinux.aspx?AssetID=21")));
        Assert.Contains("openssh-server 1:9.2p1-2 Package Debian amd64", software);
        Assert.Contains("org.gimp.GIMP 2.10.36 Flatpak GIMP x86_64", software);
        var flatpak = Text(await admin.GetStringAsync(fx.Site.Url("softlinux.aspx?AssetID=21&filter=Flatpak")));
        Assert.Contains("org.gimp.GIMP", flatpak);
        Assert.DoesNotContain("openssh-server", flatpak);
        Assert.Contains("openssh-server", Text(await admin.GetStringAsync(fx.Site.Url("softlinux.aspx?AssetID=21&filter=nonsense"))));
    }

    [Fact]
    public async Task EntraIdAuditTabListsTheUsersScansWithTheScannedSourcesOnly()
    {
        using var admin = await fx.Admin();
        var audit = await admin.GetStringAsync(fx.Site.Url("User/Tabs/AzureAd/Audit.aspx?upn=jdoe%40corp.example"));
        var page = Text(audit);
        Assert.Contains("Microsoft Entra ID", page);
        Assert.DoesNotContain("On-Premises AD", page);   // no scan read on-premises AD or Exchange
        Assert.DoesNotContain("Exchange live", page);
        Assert.True(page.IndexOf("failed", StringComparison.Ordinal) < page.IndexOf("OK, 3 changed", StringComparison.Ordinal)); // newest first
        Assert.Equal(2, Regex.Matches(audit, "id=\"tr_\\d+_11111111-1111-1111-1111-111111111111\"").Count);
        Assert.DoesNotContain("Microsoft Entra ID", Text(await admin.GetStringAsync(fx.Site.Url("User/Tabs/AzureAd/Audit.aspx?upn=nobody%40corp.example"))));
    }

    [Fact]
    public async Task UserPageShowsTheCloudTabsOfItsUpnWhoseDataStaysBehindTheLicenceCheck()
    {
        using var admin = await fx.Admin();
        var user = Text(await admin.GetStringAsync(fx.Site.Url("user.aspx?upn=jdoe%40corp.example")));
        Assert.Contains("Entra ID", user);
        Assert.Contains("Exchange Information", user);
        Assert.Contains("Microsoft 365 Information", user);
        // no key can be validated here: the Exchange and Microsoft 365 tabs show the feature notice, not the user's data
        foreach (var tab in new[] { "User/Tabs/Exchange/General.aspx?userId=1", "User/Tabs/Office365/General.aspx?upn=jdoe%40corp.example" })
        {
            var page = Text(await admin.GetStringAsync(fx.Site.Url(tab)));
            Assert.Contains("You're missing out", page);
            Assert.DoesNotContain("Jane Doe", page);
        }
        // a upn no cloud source holds: no cloud tabs
        Assert.DoesNotContain("Microsoft 365 Information", Text(await admin.GetStringAsync(fx.Site.Url("user.aspx?upn=nobody%40corp.example"))));
    }

    [Fact]
    public async Task CitrixPoolAndGuestPagesReadTheirDataBehindTheLicenceCheck()
    {
        using var admin = await fx.Admin();
        // a section name with other characters than letters reads the pool's own procedure; the Templates section reads the pool's templates
        foreach (var query in new[] { "", "&subdet=x%3By", "&subdet=Template" })
        {
            var response = await admin.GetAsync(fx.Site.Url("configcitrixpool.aspx?AssetID=22" + query));
            var page = Text(await response.Content.ReadAsStringAsync());
            Assert.Equal(200, (int)response.StatusCode);
            Assert.Contains("Patch Restriction Other configuration Templates", page);
            Assert.Contains("You're missing out", page);
            Assert.DoesNotContain("Lab pool", page);
        }
        // the guest page lists the kinds of extra information in its menu; a kind id that is none reads nothing
        foreach (var subdet in new[] { "ExtraInfo_1", "ExtraInfo_x" })
        {
            var response = await admin.GetAsync(fx.Site.Url("configcitrixguest.aspx?AssetID=23&subdet=" + subdet));
            var page = Text(await response.Content.ReadAsStringAsync());
            Assert.Equal(200, (int)response.StatusCode);
            Assert.Contains("Citrix Guest Extra Info Platform Tags", page);
            Assert.Contains("You're missing out", page);
            Assert.DoesNotContain("viridian", page);
        }
    }

    [Fact]
    public async Task WindowsSoftwareTabListsTheAssetsProgramsKeysAntivirusFeaturesAndUpdates()
    {
        using var admin = await fx.Admin();
        string Tab(string query) => Text(admin.GetStringAsync(fx.Site.Url("softcomp.aspx?AssetID=20&" + query)).GetAwaiter().GetResult().Replace("&nbsp;", " "));
        var all = Tab("maindet=software&filter=0");
        Assert.Contains("7-Zip 23.01 23.01 64-bit Igor Pavlov", all);
        Assert.Contains("Microsoft.WindowsCalculator", all);
        // the tab's own link shows desktop programs, the filter's third value Store apps only
        var desktop = Tab("maindet=software&filter=1");
        Assert.Contains("ESET Endpoint Antivirus 10.1 32-bit", desktop);
        Assert.DoesNotContain("Microsoft.WindowsCalculator", desktop);
        var store = Tab("maindet=software&filter=2");
        Assert.Contains("Microsoft.WindowsCalculator", store);
        Assert.DoesNotContain("7-Zip", store);
        Assert.Contains("Microsoft Office Professional Plus 2019 00405-10000-00000-AA000 XXXXX-XXXXX-XXXXX-XXXXX-T83GX", Tab("maindet=licenses"));
        var antivirus = Tab("maindet=antivirus");
        Assert.Contains("Windows Defender", antivirus);
        Assert.Contains("ESET Endpoint Antivirus", antivirus);   // a program an antivirus pattern matches
        Assert.DoesNotContain("7-Zip", antivirus);
        Assert.Contains("Telnet Client TelnetClient", Tab("maindet=features"));
        // an update installed twice shows its KB once, the newest first; a record of no update is left out
        var updates = Tab("maindet=installedupdates");
        Assert.Single(Regex.Matches(updates, "KB5034122 2024-01 Cumulative"));
        Assert.Equal(2, Regex.Matches(updates, "Cumulative Update").Count);
        Assert.DoesNotContain("explorer.exe", updates);
        Assert.True(updates.IndexOf("2024-01-12", StringComparison.Ordinal) < updates.IndexOf("2024-01-10", StringComparison.Ordinal));
        // the SQL Server instances the scanning service keeps, with their services and databases (the licence check stands on the
        // fields it gates)
        Assert.Contains("No SQL server information found", Tab("maindet=sqlserverinfo"));
        fx.Site.Sql("INSERT INTO tblSqlServers (SqlServerID, AssetID, DisplayVersion, SkuName, ServiceName, Version) VALUES (31, 20, 'SQL Server 2019', 'Standard Edition', 'MSSQLSERVER', '15.0.4345.5');" +
                    "INSERT INTO tblSqlServerServices (SqlServerID, Name, StartupType, State) VALUES (31, 'MSSQLSERVER', 2, 4);" +
                    "INSERT INTO tblSqlServerDatabases (SqlServerID, Name, DataFilesSizeKb) VALUES (31, 'Sales', 10485760)");
        var sql = Tab("maindet=sqlserverinfo");
        Assert.Contains("Edition: SQL Server 2019 Standard Edition License: Standard Edition Service name: MSSQLSERVER", sql);
        Assert.Contains("MSSQLSERVER 2 4", sql);
        Assert.Contains("Sales 10,485,760", sql);
        // an asset without software
        Assert.Contains("No information found", Text(await admin.GetStringAsync(fx.Site.Url("softcomp.aspx?AssetID=21&maindet=software"))));
    }

    [Fact]
    public async Task SoftwareTabsExportLinksGiveTheRowsTheirSectionShows()
    {
        using var admin = await fx.Admin();
        // each section's CSV export link, followed as the browser does (a report of tsysreports run with the link's @ parameters)
        foreach (var (page, shown) in new[]
                 {
                     ("softcomp.aspx?AssetID=20&maindet=software&filter=0", "7-Zip 23.01,23.01,64-bit,Igor Pavlov"),
                     ("softcomp.aspx?AssetID=20&maindet=licenses", "Microsoft Office Professional Plus 2019,00405-10000-00000-AA000,XXXXX"),
                     ("softcomp.aspx?AssetID=20&maindet=antivirus", "ESET Endpoint Antivirus"),
                     ("softcomp.aspx?AssetID=20&maindet=features", "TelnetClient,Telnet Client"),
                     ("softlinux.aspx?AssetID=21&filter=Flatpak", "org.gimp.GIMP,2.10.36"),
                 })
        {
            var link = Regex.Match(await admin.GetStringAsync(fx.Site.Url(page)), "href=\"/?(export\\.aspx\\?export=csv[^\"]*)\"").Groups[1].Value;
            var response = await admin.GetAsync(fx.Site.Url(System.Net.WebUtility.HtmlDecode(link)));
            Assert.Equal(200, (int)response.StatusCode);
            Assert.Contains(shown, await response.Content.ReadAsStringAsync());
        }
    }

    [Fact]
    public async Task EsxiHostPageStaysBehindTheLicenceCheck()
    {
        using var admin = await fx.Admin();
        var response = await admin.GetAsync(fx.Site.Url("configvmwareserver.aspx?AssetID=24&subdet=Vmwareserver"));
        var page = Text(await response.Content.ReadAsStringAsync());
        Assert.Equal(200, (int)response.StatusCode);
        Assert.Contains("Product info", page);
        Assert.Contains("You're missing out", page);
        Assert.DoesNotContain("esx-1.corp.example", page);
        // no asset id: the asset master sends the browser to the asset-not-found page before the page parses it
        var none = await admin.GetAsync(fx.Site.Url("configvmwareserver.aspx?subdet=Vmwareserver"));
        Assert.Equal("/AssetNotFound.aspx", none.Headers.Location?.OriginalString);
    }

    [Fact]
    public async Task LinuxHardwareTabShowsTheSmbiosSectionsTheScanSaves()
    {
        using var admin = await fx.Admin();
        string Section(string subdet, int asset = 21) =>
            Text(admin.GetStringAsync(fx.Site.Url($"hardwarelinux.aspx?AssetID={asset}&maindet=hardware&subdet={subdet}&long=0")).GetAwaiter().GetResult());
        var processors = Section("Processor");
        Assert.Contains("CPU0 Xeon Intel(R) Corporation", processors);
        Assert.Contains("CPU1 Xeon Intel(R) Corporation", processors);
        Assert.Contains("SeaBIOS 1.16.2-debian 04/01/2014", Section("Bios"));
        Assert.Contains("lnx-21 Linux 6.1.0-18-amd64", Section("System"));   // the System menu item's section
        Assert.Contains("No information found", Section("Memorydevices"));
        Assert.Contains("No information found", Section("Bios", 20));
    }

    [Fact]
    public async Task DeploymentsTabListsTheAssetsDeploymentLogNewestFirst()
    {
        using var admin = await fx.Admin();
        var html = await admin.GetStringAsync(fx.Site.Url("AssetDeployments.aspx?assetid=20"));
        var page = Text(html);
        Assert.Contains("Install 7-Zip schedule Deployment finished 3 0 SCANSRV 1.0.2", page);
        Assert.Contains("Install 7-Zip admin Step 2 failed: msiexec returned 1603 2 1603 SCANSRV", page);
        Assert.True(page.IndexOf("Deployment finished", StringComparison.Ordinal) < page.IndexOf("Step 2 failed", StringComparison.Ordinal));
        Assert.Single(Regex.Matches(html, "<tr class='rred'>"));   // the failed deployment's row
        // an asset nothing was deployed to: the table has its header only
        var none = await admin.GetStringAsync(fx.Site.Url("AssetDeployments.aspx?assetid=21"));
        Assert.Contains("Deployer Version", none);
        Assert.DoesNotContain("Install 7-Zip", none);
    }

    [Fact]
    public async Task ExtraDataAndOidTabsStayBehindTheLicenceCheck()
    {
        using var admin = await fx.Admin();
        foreach (var tab in new[] { "Extradata.aspx?AssetID=20&maindet=1&subdet=Services", "assetOIDs.aspx?AssetID=20" })
        {
            var response = await admin.GetAsync(fx.Site.Url(tab));
            var page = Text(await response.Content.ReadAsStringAsync());
            Assert.Equal(200, (int)response.StatusCode);
            Assert.Contains("WIN-20", page);
            Assert.Contains("You're missing out", page);
            Assert.DoesNotContain("No information found", page);   // what the tabs show past the check when nothing was read
        }
    }

    [Fact]
    public async Task LinuxPartitionsSectionAndSshVolumesReadTheSameProcedureWithTheirOwnParameters()
    {
        using var admin = await fx.Admin();
        // the tab passes the asset and the host, the asset summary's volumes only the asset
        var partitions = Text(await admin.GetStringAsync(fx.Site.Url("hardwarelinux.aspx?AssetID=21&maindet=disk&subdet=Diskpartition&long=0")));
        Assert.Contains("/dev/sda1 50 GB 30 GB 20 GB 40% /", partitions);
        Assert.Contains("/dev/sdb1 100 GB 90 GB 10 GB 10% /srv", partitions);
        Assert.Contains("/srv", await admin.GetStringAsync(fx.Site.Url("Asset/Summary/SshVolumes.aspx?AssetID=21&type=11&passed=1")));
        Assert.Contains("No information found", Text(await admin.GetStringAsync(fx.Site.Url("hardwarelinux.aspx?AssetID=20&maindet=disk&subdet=Diskpartition&long=0"))));
    }

    [Fact]
    public async Task LinuxPhysicalProcessorSectionShowsTheModelAndCountTheScanKeepsOnTheAsset()
    {
        using var admin = await fx.Admin();
        var url = "hardwarelinux.aspx?AssetID={0}&maindet=hardware&cfgname=LinuxProcessor&subdet=PhysicalProcessor&long=1";
        var section = Text(await admin.GetStringAsync(fx.Site.Url(string.Format(url, 21))));
        Assert.Contains("Processor:&nbsp; Intel(R) Xeon(R) Silver 4210R CPU @ 2.40GHz", section);
        Assert.Contains("NrProcessors:&nbsp; 2", section);
        Assert.Contains("No information found", Text(await admin.GetStringAsync(fx.Site.Url(string.Format(url, 20))))); // the Windows computer has none
    }
}
