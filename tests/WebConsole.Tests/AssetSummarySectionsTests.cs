using System.Net;
using System.Text.RegularExpressions;

namespace WebConsole.Tests;

/// <summary>The asset page's summary sections (batch W3): the hardware rows of the asset page itself and the sections it
/// loads in from Asset/Summary/*.aspx — disks, keyboards, AD groups, antivirus, printer, network — on assets of their own.</summary>
public class AssetSummarySectionsFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_summary", true);

    public AssetSummarySectionsFixture()
    {
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Domain, IPAddress, Mac, Memory, Firstseen, Lastseen) VALUES " +
                 "(1, 'WS-ALPHA', 'WS-ALPHA', -1, 'CORP', '127.0.0.1', '00:11:22:33:44:55', 17179869184, NOW(), NOW()), (2, 'printer-2', 'printer-2', 16, NULL, '127.0.0.2', NULL, NULL, NOW(), NOW()), " +
                 "(4, 'lnx-1', 11, NULL, NULL, '127.0.0.4', '00:AA:00:AA:00:04', NULL, NOW(), NOW()), (5, 'SW-CORE', 2, NULL, NULL, '127.0.0.5', 'AA:BB:CC:00:00:01', NULL, NOW(), NOW())");
        Site.Sql("INSERT INTO tblAssetCustom (AssetID, Manufacturer, Printedpages, PrintedColorPages, PrintedMonoPages, Printerstatus) VALUES (1, 'Dell Inc.', NULL, NULL, NULL, NULL), (2, 'HP', 0, 300, 700, 'Idle')");
        // hardware
        Site.Sql("INSERT INTO tblBaseboard (AssetID, Manufacturer, Product) VALUES (1, 'Dell Inc.', '0K240Y'); " +
                 "INSERT INTO tblVideoController (AssetID, Caption, AdapterRAM) VALUES (1, 'Intel UHD Graphics 750', 1073741824), (1, 'Intel UHD Graphics 750', 536870912); " +
                 "INSERT INTO tblSoundDevice (AssetID, Caption) VALUES (1, 'Realtek Audio'); INSERT INTO tblCDROMdrive (AssetID, Drive, Caption) VALUES (1, 'D:', 'HL-DT-ST DVD+-RW'); " +
                 "INSERT INTO tblUps (AssetID, BatteryStatus, EstimatedChargeRemaining, EstimatedMinutesRemaining) VALUES (1, 3, 20, 45)");
        Site.Sql("INSERT INTO tblDiskdrives (AssetID, Caption, Volumename, DriveType, Size, Freespace) VALUES " +
                 "(1, 'C:', 'System', 3, 536870912000, 42949672960), (1, 'E:', '', 3, 1073741824, 536870912), (1, 'Z:', 'share', 4, 100, 50)");
        Site.Sql("INSERT INTO tblKeyboard (AssetID, Layout) VALUES (1, '00000813'), (1, '00000813'), (1, 'FFFFFFFF'); " +
                 "INSERT INTO tblKeyboardLayout (Identifier, DisplayName, Variant, FileName) VALUES ('00000813', 'Belgian (Period)', 'Period', 'KBDBE')");
        Site.Sql("INSERT INTO tblADObjects (ADObjectID, Name, Description) VALUES (10, 'WS-ALPHA', NULL), (20, 'Workstations', 'All desks'), (30, 'VPN Users', '<b>remote</b>'); " +
                 "INSERT INTO tblADGroups (ADObjectID, GroupType) VALUES (20, 'Security'), (30, 'Distribution'); " +
                 "INSERT INTO tblADMembership (ParentAdObjectID, ChildAdObjectID) VALUES (20, 10), (30, 10); INSERT INTO tblADComputers (AssetID, ADObjectID, OU, Enabled, LastChanged) VALUES (1, 10, 'OU=Desks,DC=corp', 0, '2026-12-01 10:00:00'); " +
                 "INSERT INTO tblBitLockerRecoveryKeys (AssetID, RecoveryKey) VALUES (1, '111111-222222-333333-444444-555555-666666-777777-888888')");
        Site.Sql("INSERT INTO TsysWaittime (CFGCode, CFGname, Waitdays, Mode) VALUES (1, 'OS', 3, 0), (2, 'HARDDISK', 1, 1); INSERT INTO tsysLastscan (AssetID, CFGcode, Lasttime, Scantime) VALUES (1, 2, NOW(), 2); " +
                 "INSERT INTO tblWarranty (WarrantyId, AssetId, PurchaseCountry, ShipDate, LastWarrantySuccess) VALUES (1, 1, 'Belgium', '2023-02-01', NOW()), (2, 4, 'Nowhere', NULL, NULL); " +
                 "INSERT INTO tblWarrantyDetails (WarrantyId, WarrantyStartDate, WarrantyEndDate, ServiceType) VALUES (1, '2023-02-01', '2026-02-01', 'ProSupport'), (1, NULL, '2024-02-01', 'Basic <hw>'), (2, NULL, '2030-01-01', 'never')");
        Site.Sql("INSERT INTO tsysLastscan (AssetID, CFGcode, Lasttime, Scantime) VALUES (1, 1, NOW(), 1.5); " +
                 "INSERT INTO tblAntivirus (AssetID, DisplayName, onAccessScanningEnabled, productUpToDate) VALUES (1, 'Windows Defender', 1, 0), (1, 'Server AV', 0, NULL); " +
                 "INSERT INTO tblSoftwareUni (SoftID, softwareName) VALUES (1, 'ESET Endpoint Antivirus'), (2, 'Notepad++'); INSERT INTO tblSoftware (AssetID, softID) VALUES (1, 1), (1, 2)");
        Site.Sql("INSERT INTO tblCustDevPrinter (AssetID, Tonernr, Tonername, TonerColorNr, TonerMaximum, TonerRemaining) VALUES " +
                 "(2, 1, 'Black Cartridge', 1, 200, 50), (2, 2, 'Cyan Cartridge', 3, 100, -3), (2, 3, 'Waste toner', 0, -2, -2)");
        Site.Sql("INSERT INTO tblNtlog (AssetID, Logfile, Eventtype, Eventcode, Sourcename, Message, TimeGenerated) VALUES " +
                 "(1, 'System', 1, 7001, 'Microsoft-Windows-Service Control Manager', '" + new string('x', 120) + "', NOW()), (1, 'System', 1, 7001, 'Microsoft-Windows-Service Control Manager', 'again', NOW() - INTERVAL 1 HOUR), " +
                 "(1, 'Application', 2, 1000, 'Application Error', 'Faulting app', NOW() - INTERVAL 1 DAY), (1, 'Application', 2, 1000, 'Application Error', 'old', NOW() - INTERVAL 30 DAY), " +
                 "(1, 'Application', 2, 1, 'Oldest', 'oldest', NOW() - INTERVAL 31 DAY)");
        Site.Sql("INSERT INTO tblLinuxHardDisks (AssetID, Filesystem, Size, Used, Available, Percentage, MountedOn) VALUES (4, '/dev/sda1', '102400', '97280', '5120', '95%', '/')");
        Site.Sql("INSERT INTO tblAssetGroups (AssetGroupID, AssetGroup) VALUES (1, 'Laptops'), (2, 'R&D'); INSERT INTO tblAssetGroupLink (AssetID, AssetGroupID) VALUES (1, 1), (1, 2)");
        Directory.CreateDirectory(Path.Combine(Site.Root, "Website", "assetpictures"));
        File.WriteAllText(Path.Combine(Site.Root, "Website", "assetpictures", "1.jpg"), "jpeg");
        // network: the switch saw both MAC addresses of WS-ALPHA on port 1 and lnx-1 on port 2 (and, through port 3, again)
        Site.Sql("INSERT INTO tblAssetMacAddress (AssetID, Mac) VALUES (1, '00:11:22:33:44:55'), (1, '00:11:22:33:44:66'), (4, '00:AA:00:AA:00:04'); " +
                 "INSERT INTO tblSNMPInfo (AssetID, IfIndex, IfDescription, IfType, IfMTU, IfSpeed, IfMacaddress, IfAdminstatus, IfOperstatus, Uplink, ifName, ifAlias) VALUES " +
                 "(5, 1, 'GigabitEthernet1/0/1', 6, 1500, 1000000000, 'AA:BB:CC:00:01:01', 1, 1, NULL, 'Gi1/0/1', 'Desk 12'), (5, 2, 'GigabitEthernet1/0/2', 6, 1500, 100000000, 'AA:BB:CC:00:01:02', 1, 2, NULL, 'Gi1/0/2', NULL), " +
                 "(5, 3, 'GigabitEthernet1/0/3', 6, 1500, 1000000000, 'AA:BB:CC:00:01:03', 1, 1, 'True', 'Gi1/0/3', NULL); " +
                 "INSERT INTO tblSNMPAssetMac (AssetID, IfIndex, AssetMacAddress, IndirectlyConnected, LastSeen) VALUES " +
                 "(5, 1, '00:11:22:33:44:55', 0, NOW()), (5, 1, '00:11:22:33:44:66', 0, NOW()), (5, 2, '00:AA:00:AA:00:04', 0, NOW()), (5, 3, '00:AA:00:AA:00:04', 1, NOW()); " +
                 "INSERT INTO tblLinuxNetworkDetection (AssetID, Name, Mac, Ipv4, Ipv6, Subnetmask) VALUES (4, 'eth0', '00:AA:00:AA:00:04', '127.0.0.4', 'fe80::1', '255.0.0.0')");
    }

    public async Task<HttpClient> Admin()
    {
        var browser = Site.Browser();
        await ConsoleSite.PostLogin(browser, Site.Url("login.aspx"), "", "", "defaultuser");
        return browser;
    }

    public void Dispose() => Site.Dispose();
}

public class AssetSummarySectionsTests(AssetSummarySectionsFixture fixture) : IClassFixture<AssetSummarySectionsFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    private static string Text(string html) => Regex.Replace(Regex.Replace(html, "<[^>]+>", " "), @"\s+", " ");

    private async Task<string> Section(string path)
    {
        using var browser = await fixture.Admin();
        var answer = await browser.GetAsync(_site.Url(path));
        var html = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, html);
        return html;
    }

    [Fact]
    public async Task Asset_page_shows_the_scanned_hardware_of_the_asset()
    {
        var text = Text(await Section("asset.aspx?AssetID=1"));
        Assert.Contains("Motherboard: Dell Inc. 0K240Y", text);
        Assert.Contains("Graphics: Intel UHD Graphics 750 1024 MB", text);   // one row per card, its largest memory
        Assert.DoesNotContain("512 MB", text);
        Assert.Contains("Audio: Realtek Audio", text);
        Assert.Contains("Optical: D: HL-DT-ST DVD+-RW", text);
        Assert.Contains("BatteryStatus: Low", text);                         // UPS status 3
        Assert.Contains("EstimatedMinutesRemaining: 45 min", text);
        Assert.DoesNotContain("Motherboard:", Text(await Section("asset.aspx?AssetID=4")));
    }

    [Fact]
    public async Task Disk_space_lists_the_local_disks_with_their_use()
    {
        var html = await Section("Asset/Summary/Diskspace.aspx?AssetID=1");
        var text = Text(html);
        Assert.Contains("C: System", text);
        Assert.Contains("40 GB free of 500 GB", text);
        Assert.Contains("images/diskred.png", html);                           // C: under a tenth free
        Assert.Contains("512 MB free of 1 GB", text);
        Assert.Contains("images/diskblue.png", html);
        Assert.DoesNotContain("Z:", text);                                   // network drive
        Assert.Equal("", (await Section("Asset/Summary/Diskspace.aspx?AssetID=4")).Trim());
    }

    [Theory]
    [InlineData("Asset/Summary/KeyboardLayouts.aspx?AssetID=1", "Belgian (Period) (Period)", "https://kbdlayout.info/KBDBE")]
    [InlineData("Asset/Summary/AdGroups.aspx?AssetID=1", "&lt;b&gt;remote&lt;/b&gt;", "det=web50assetsbyadgroup&title=Active%20Directory%20group:%20Workstations&@id=20")]
    [InlineData("Asset/Summary/Antiviruses.aspx?AssetID=1", "Windows Defender", "ESET Endpoint Antivirus")]
    [InlineData("Asset/Summary/SshVolumes.aspx?AssetID=4&type=11&passed=1", "100 GB", "images/diskred.png\" style=\"float: left;\" width=\"133\"")]
    [InlineData("Asset/Summary/Printer.aspx?AssetID=2&type=16", "Black &amp; White:</td><td class=\"assetsummarydata\">700 pages", "images/tonerblack.png\" width=\"55\"")]
    [InlineData("Asset/Summary/GroupAndPicture.aspx?AssetID=1", "@assetgroupid=2\">R&amp;D</a>", "src=\"/assetpictures/1.jpg\"")]
    [InlineData("Asset/Summary/ActiveDirectory.aspx?AssetID=1", "OU:</td><td class=\"assetsummarydata\">OU=Desks,DC=corp", "Account:</td><td class=\"assetsummarydata\">Disabled")]
    [InlineData("Asset/Bitlocker.aspx?AssetID=1", "Last AD scan at 2026-12-01 10:00:00", "111111-222222-333333-444444-555555-666666-777777-888888")]
    [InlineData("Asset/Summary/WarrantySummaryData.aspx?AssetID=1", "Purchase country:&nbsp;</strong></td>", "Basic &lt;hw&gt;")]
    [InlineData("Asset/Helpers/LastScanRow.aspx?AssetId=1&cfgname=OS", "1.50", "waittime is 3 days.")]
    [InlineData("Asset/Helpers/LastScanRow.aspx?AssetId=1&cfgname=HARDDISK", "2.00", "item is disabled from scanning.")]
    [InlineData("Asset/Helpers/LastScanRow.aspx?AssetId=4&cfgname=OS", "Last scan date unknown", "<tr>")]
    public async Task A_section_shows_what_the_scans_found(string path, string expected, string alsoExpected)
    {
        var html = await Section(path);
        Assert.Contains(expected, html);
        Assert.Contains(alsoExpected, html);
    }

    [Fact]
    public async Task Sections_stay_empty_for_assets_without_their_data()
    {
        Assert.DoesNotContain("Keyboard", await Section("Asset/Summary/KeyboardLayouts.aspx?AssetID=4"));
        Assert.DoesNotContain("Active directory groups", await Section("Asset/Summary/AdGroups.aspx?AssetID=4"));
        Assert.Equal("", (await Section("Asset/Summary/GroupAndPicture.aspx?AssetID=4")).Trim());                 // no group, no picture
        Assert.Equal("", (await Section("Asset/Summary/ActiveDirectory.aspx?AssetID=4")).Trim());                 // no computer account
        Assert.Contains("Not scanned yet.", await Section("Asset/Bitlocker.aspx?AssetID=4"));
        Assert.DoesNotContain("Warranty", await Section("Asset/Summary/WarrantySummaryData.aspx?AssetID=4"));      // the service never answered
        Assert.DoesNotContain("Partition information", await Section("Asset/Summary/SshVolumes.aspx?AssetID=4&type=11&passed=0")); // no SSH scan
        Assert.Equal("", (await Section("Asset/Summary/Printer.aspx?AssetID=1&type=-1")).Trim());   // not a printer
        var antivirus = Text(await Section("Asset/Summary/Antiviruses.aspx?AssetID=1"));
        Assert.DoesNotContain("Notepad++", antivirus);                                             // not an antivirus name
        var printer = Text(await Section("Asset/Summary/Printer.aspx?AssetID=2&type=16"));
        Assert.Contains("Printed: 1000 pages", printer);                                           // total 0: mono + colour
        Assert.Contains("OK &nbsp; Cyan Cartridge", printer);                                            // level -3
        Assert.Contains("Unknown &nbsp; Waste toner", printer);
    }

    [Fact]
    public async Task Event_log_section_shows_the_three_newest_events_and_the_sources_of_the_last_week()
    {
        var text = Text(await Section("Asset/Summary/EventlogEntries.aspx?AssetID=1"));
        Assert.Contains("- Service Control Manager &nbsp; " + new string('x', 113) + "... ", text);   // prefix dropped, message cut
        Assert.Contains("- Application Error &nbsp; Faulting app", text);
        Assert.DoesNotContain("oldest", text);                                                        // fourth newest
        Assert.Contains("Service Control Manager &nbsp; 2 Application Error &nbsp; 1 ", text);        // the 30-day-old one not counted
    }

    [Fact]
    public async Task Network_shows_the_switch_ports_and_where_each_asset_is_connected()
    {
        var sw = Text(await Section("Asset/Summary/Interfaces.aspx?AssetID=5&type=2"));
        Assert.Contains("1 GigabitEthernet1/0/1 ethernetCsmacd Up 1500 1 Gbps AA:BB:CC:00:01:01 WS-ALPHA", sw);
        Assert.Single(Regex.Matches(sw, "WS-ALPHA"));                                               // two MACs, one asset
        Assert.Contains("100 Mbps AA:BB:CC:00:01:02 lnx-1", sw);
        Assert.Contains("AA:BB:CC:00:01:03 Uplink", sw);
        var ws = Text(await Section("Asset/Summary/Interfaces.aspx?AssetID=1&type=-1"));
        Assert.Contains("127.0.0.1 00:11:22:33:44:55 SW-CORE 1 | GigabitEthernet1/0/1 (Gi1/0/1 - Desk 12)", ws);
        var linux = Text(await Section("Asset/Summary/Interfaces.aspx?AssetID=4&type=11"));
        Assert.Contains("eth0 127.0.0.4 fe80::1 255.0.0.0 00:AA:00:AA:00:04 SW-CORE 2 | GigabitEthernet1/0/2 (Gi1/0/2)", linux);
    }

    [Fact]
    public async Task Network_sections_cisco_reports_list_the_assets_own_access_points_and_clients()
    {
        _site.Sql("INSERT INTO tblSNMPCiscoAP (AssetID, ApMacAddress, ApName) VALUES (5, '00:1A:00:00:00:05', 'ap-core'), (2, '00:1A:00:00:00:02', 'ap-other'); " +
                  "INSERT INTO tblSNMPCiscoWirelessClient (AssetID, ClientMacAddress, Username) VALUES (5, '00:11:00:00:00:05', 'alice'), (2, '00:11:00:00:00:02', 'bob')");
        using var browser = await fixture.Admin();
        var aps = await browser.GetStringAsync(_site.Url("ReportJson.aspx?det=web50CiscoApTable&%40assetid=5&top=100&page=1"));
        Assert.Contains("ap-core", aps);
        Assert.DoesNotContain("ap-other", aps);   // (the procedure's AssetID = assetid compared the parameter with itself)
        var clients = await browser.GetStringAsync(_site.Url("ReportJson.aspx?det=web50CiscoWirelessClientTable&%40assetid=5&top=100&page=1"));
        Assert.Contains("alice", clients);
        Assert.DoesNotContain("bob", clients);
    }
}
