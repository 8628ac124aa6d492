using System.Text.RegularExpressions;

namespace WebConsole.Tests;

/// <summary>The asset page's sections of WR-3 (Asset/Summary/*.aspx the asset page loads in, Asset/ScanIssues.aspx) on assets of their own:
/// a Windows computer scanned indirectly, by an IT sensor, with relations and scan errors; a Hyper-V host with guests; a Mac; an
/// unscanned workgroup computer; an Azure virtual machine and its resource group.</summary>
public class AssetSectionPagesFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr3", true);

    public AssetSectionPagesFixture()
    {
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Domain, OScode, Lastseen, Lasttried) VALUES " +
                 "(1, 'WS-ONE', 'CORP\\\\WS-ONE', -1, 'CORP', '10.0.19045', NOW(), NULL), (2, 'HV-HOST', 'HV-HOST', -1, 'CORP', '10.0.17763', NOW(), NULL), " +
                 "(3, 'OLD-NAS', 'OLD-NAS', 1, NULL, NULL, NOW(), NULL), (4, 'MAC-1', 'MAC-1', 116, NULL, NULL, NOW(), NULL), " +
                 "(5, 'WS-NEW', 'WS-NEW', -1, 'WORKGROUP', NULL, NOW(), '2026-12-10 09:00:00'), (6, 'azvm-web', 'azvm-web', 72, NULL, NULL, NOW(), NULL), " +
                 "(7, 'rg-prod', 'rg-prod', 73, NULL, NULL, NOW(), NULL), (8, 'CHROMEBOOK-1', 'CHROMEBOOK-1', 84, NULL, NULL, NOW(), NULL), (10, 'DELL-U2723QE', 'DELL-U2723QE', 208, NULL, NULL, NOW(), NULL)");
        Site.Sql("INSERT INTO tblExtendedDisplayUni (ExtendedDisplayUniId, SizeInInch, MaxResolution) VALUES (1, 27.00, '3840x2160'); INSERT INTO tblAssetCustom (AssetID, ExtendedDisplayUniId) VALUES (10, 1)");
        // indirect scans: two Hyper-V reports (the last one counts) and one SCCM report
        Site.Sql("INSERT INTO tblIndirectScan (AssetId, ScannedById, LastChanged) VALUES (1, 1024, '2026-12-01 10:00:00'), (1, 1024, '2026-12-02 11:30:00'), (1, 32768, '2026-11-20 08:00:00')");
        Site.Sql("INSERT INTO tblITScannedBy (AssetId, SensorId, SensorName, LastScan) VALUES (1, '6f1c2c1e-0000-4000-8000-000000000001', 'Sensor Ghent', NOW())");
        Site.Sql("INSERT INTO tblHyperVGuest (AssetID, GuestAssetId, Name, InstanceID, Enabledstate, Healthstate, Memory) VALUES " +
                 "(2, 1, 'WS-ONE-VM', 'guid-1', 'Running', 'OK', 4096), (2, NULL, 'TEMPLATE-VM', 'guid-2', 'Off', 'OK', 2048)");
        Site.Sql("INSERT INTO tblMacPartitions (AssetID, Name, Type, Size, MountPoint) VALUES (4, 'Macintosh HD', 'APFS', '500 GB', '/')");
        // relations: the host (current), a NAS (ended), a user
        Site.Sql("INSERT INTO tsysAssetRelationTypes (RelationTypeID, Name, ReverseName, IsUserRelation, Icon16) VALUES (1, 'Hosts', 'Hosted on', 0, 'link.png'), (2, 'Used by', NULL, 1, 'user.png')");
        Site.Sql("INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type, Comments, StartDate, EndDate) VALUES " +
                 "(2, 1, 1, 'vm on host', '2026-01-01', NULL), (1, 3, 1, 'old share', '2025-01-01', '2025-06-01')");
        Site.Sql("INSERT INTO tblAssetUserRelations (AssetID, Type, Username, Userdomain, Comments, StartDate) VALUES (1, 2, 'asmith', 'CORP', 'main user', '2026-02-01')");
        // scan errors: two on WS-ONE, a corrupt WMI repository on the host, a credential failure on the workgroup computer
        Site.Sql("INSERT INTO tblerrors (AssetID, CFGname, Errortext, ErrorType) VALUES (1, 'Software', 'Access is denied', 0), (1, 'Printers', 'RPC server unavailable', 0), " +
                 "(2, 'WMI', 'WMI repository is corrupt', 6), (5, '', 'CORP\\\\scanuser', 3)");
        // dashboard compliance: a report of Windows computers and one of printers on the dashboard
        Site.Sql("CREATE VIEW web50repWindows AS SELECT AssetID FROM tblAssets WHERE Assettype = -1; CREATE VIEW web50repPrinters AS SELECT AssetID FROM tblAssets WHERE Assettype = 16");
        Site.Sql("INSERT INTO tsysreports (Reportquery, Reporttitle) VALUES ('web50repWindows', 'Windows computers to check'), ('web50repPrinters', 'Printers to check'); " +
                 "REPLACE INTO tsysPages (PageID, Pagename) VALUES (1, 'Main'); INSERT INTO tsysHomepage (PageID, HomepageQuery) VALUES (1, 'web50repWindows'), (1, 'web50repPrinters')");
        // Azure
        Site.Sql("INSERT INTO tblAzureResourceGroup (Id, AssetId, Name, SubscriptionId, Region, Tags) VALUES (1, 7, 'rg-prod', 'sub-1234', 'westeurope', '{\"env\":\"prod\"}'); " +
                 "INSERT INTO tblAzureNetwork (Id, Name) VALUES (1, 'vnet-prod'); INSERT INTO tblAzureSubnet (Id, AzureNetworkId, Name, AddressPrefix) VALUES (1, 1, 'default', '10.1.0.0/24'); " +
                 "INSERT INTO tblAzureVirtualMachine (AssetId, AzureResourceGroupId, VmId, Size, Region, MaxDataDiskCount, ResourceDiskSizeInMb, AzureSubnetId) VALUES (6, 1, 'vm-1', 'Standard_B2s', 'westeurope', 4, 8192, 1)");
        // OT: a main module (a PLC) with a rack holding an IO module, under which a sub bus holds a sensor
        Site.Sql("INSERT INTO tblOTMainModule (Id, Route) VALUES ('aaaaaaaa-0000-4000-8000-000000000001', '10.0.0.5/rack0'); " +
                 "INSERT INTO tblOTBusConfig (Id, MainModuleId, ModuleId, `Index`, Name, `Type`) VALUES ('bbbbbbbb-0000-4000-8000-000000000002', 'aaaaaaaa-0000-4000-8000-000000000001', NULL, 1, 'Rack 0', 'Backplane'), " +
                 "('bbbbbbbb-0000-4000-8000-000000000003', 'aaaaaaaa-0000-4000-8000-000000000001', 'aaaaaaaa-0000-4000-8000-000000000002', 0, 'Sub bus', 'Profibus'), " +
                 "('bbbbbbbb-0000-4000-8000-000000000004', 'aaaaaaaa-0000-4000-8000-000000000001', NULL, -1, 'Hidden', 'Internal'); " +
                 "INSERT INTO tblOTModule (Id, AssetId, BusConfigId, ComponentType, Name, Model, PartNumber, PositionInBusConfig) VALUES " +
                 "('aaaaaaaa-0000-4000-8000-000000000002', 3, 'bbbbbbbb-0000-4000-8000-000000000002', 11, 'IO module', 'ET200', '6ES7 131', 2), " +
                 "('aaaaaaaa-0000-4000-8000-000000000003', NULL, 'bbbbbbbb-0000-4000-8000-000000000003', 19, 'Pressure sensor', 'PS-1', 'P-100', 1); " +
                 "INSERT INTO tblOTModuleExtendedInformation (ModuleId, `Key`, `Value`) VALUES ('aaaaaaaa-0000-4000-8000-000000000002', 'Channels', '16')");
        // Chrome OS: the device and its last user, an Active Directory user by e-mail
        Site.Sql("INSERT INTO tblADusers (Username, Userdomain, Displayname, Email, UPN) VALUES ('asmith', 'CORP', 'Alice Smith', 'asmith@corp.example', 'asmith@corp.example')");
        Site.Sql("INSERT INTO tblChromeOs (AssetID, AnnotatedUser, OsVersion, Status, DeviceId, BootMode, OrgUnitPath, LastSync) VALUES " +
                 "(8, 'asmith@corp.example', '120.0.6099', 'ACTIVE', 'dev-42', 'Verified', '/Staff', '2026-12-01 08:00:00'); " +
                 "INSERT INTO tblChromeOsRecentUsers (ChromeOsId, Email) SELECT ChromeOsId, 'asmith@corp.example' FROM tblChromeOs WHERE AssetID = 8");
    }

    public async Task<HttpClient> Admin()
    {
        var browser = Site.Browser();
        await ConsoleSite.PostLogin(browser, Site.Url("login.aspx"), "", "", "defaultuser");
        return browser;
    }

    public void Dispose() => Site.Dispose();
}

public class AssetSectionPagesTests(AssetSectionPagesFixture fx) : IClassFixture<AssetSectionPagesFixture>
{
    private static string Text(string html) => Regex.Replace(Regex.Replace(html, "<[^>]*>", " "), @"\s+", " ");

    private async Task<string> Section(string path)
    {
        using var admin = await fx.Admin();
        var response = await admin.GetAsync(fx.Site.Url(path));
        Assert.Equal(200, (int)response.StatusCode);
        return await response.Content.ReadAsStringAsync();
    }

    [Fact]
    public async Task ScanSourceSectionsShowTheLastScanOfEachSourceTheSensorAndTheHostsGuests()
    {
        var indirect = Text(await Section("Asset/Summary/IndirectScans.aspx?AssetID=1"));
        Assert.Contains("Last Hyper-V scan: 2026-12-02 11:30:00", indirect);
        Assert.DoesNotContain("2026-12-01", indirect);
        Assert.Contains("Last SCCM scan: 2026-11-20 08:00:00", indirect);
        // asked by the asset's unique name in place of its id
        Assert.Contains("Last SCCM scan", Text(await Section("Asset/Summary/IndirectScans.aspx?uid=" + Uri.EscapeDataString("CORP\\WS-ONE"))));

        var sensor = await Section("Asset/Summary/It.aspx?AssetID=1");
        Assert.Contains("id=\"itScanInfoTemp\"", sensor);
        Assert.Contains("@sensorid=6f1c2c1e-0000-4000-8000-000000000001", sensor);
        Assert.DoesNotContain("itScanInfoTemp", await Section("Asset/Summary/It.aspx?AssetID=2"));

        var guests = Text(await Section("Asset/Summary/HyperVguests.aspx?AssetID=2"));
        Assert.Contains("WS-ONE-VM Running OK 4096 WS-ONE", guests);
        Assert.Contains("TEMPLATE-VM Off", guests);
        Assert.Equal("", (await Section("Asset/Summary/HyperVguests.aspx?AssetID=1")).Trim());
        Assert.Contains("Macintosh HD APFS 500 GB", Text(await Section("Asset/Summary/MacPartitions.aspx?AssetID=4")));
    }

    [Fact]
    public async Task RelationsListCurrentAssetAndUserRelationsAndOfferTheEndedOnes()
    {
        var html = await Section("Asset/Summary/ShowRelations.aspx?AssetID=1");
        var page = Text(html);
        Assert.Contains("Hosted on", page);                   // the reverse name: WS-ONE is the child
        Assert.Contains("HV-HOST", page);
        Assert.Contains("main user", page);
        Assert.Contains("user.aspx?username=asmith&amp;userdomain=CORP", html);
        Assert.DoesNotContain("OLD-NAS", page);               // ended: left out, but the switch to show it is there
        Assert.Contains("id=\"showEndedRelations\"", html);

        var host = Text(await Section("Asset/Summary/ShowRelations.aspx?AssetID=2"));
        Assert.Contains("Hosts", host);
        Assert.Contains("WS-ONE", host);
        Assert.Equal("", (await Section("Asset/Summary/ShowRelations.aspx?AssetID=4")).Trim());
    }

    [Fact]
    public async Task ScanIssuesCountSeveralExplainOneAndStayEmptyWithout()
    {
        var several = Text(await Section("Asset/ScanIssues.aspx?AssetID=1"));
        Assert.Contains("2 scan issues detected during last scan", several);
        Assert.Contains("Check all scan issues", several);

        var wmi = Text(await Section("Asset/ScanIssues.aspx?AssetID=2"));
        Assert.Contains("WMI repository is corrupt Repair WMI", wmi);

        // an unscanned workgroup computer with a credential failure: the causes, the account, the credentials and workgroup links
        var denied = await Section("Asset/ScanIssues.aspx?AssetID=5");
        Assert.Contains("Scanning Access denied - possible causes", Text(denied));
        Assert.Contains("CORP\\scanuser", Text(denied));
        Assert.Contains("Scanning/Credentials/", denied);
        Assert.Contains("Last tried: 2026-12-10 09:00:00", Text(denied));
        Assert.Contains("workgroup", Text(denied));

        Assert.Equal("", (await Section("Asset/ScanIssues.aspx?AssetID=4")).Trim());
    }

    [Fact]
    public async Task DashboardComplianceNamesTheDashboardReportsTheAssetIsIn()
    {
        var windows = await Section("Asset/Summary/AssetInDashboard.aspx?AssetID=1");
        Assert.Contains("Windows computers to check", windows);
        Assert.DoesNotContain("Printers to check", windows);
        Assert.Contains("Asset is compliant", await Section("Asset/Summary/AssetInDashboard.aspx?AssetID=4"));
    }

    [Fact]
    public async Task AzureSectionShowsTheVirtualMachineAndTheResourceGroup()
    {
        var vm = Text(await Section("Asset/Summary/Azure.aspx?AssetID=6&type=72&vmid=vm-1"));
        foreach (var expected in new[] { "Subscription ID: sub-1234", "Resource group: rg-prod", "Size: Standard_B2s", "Local SSD: 8GB", "Virtual network: vnet-prod",
                                         "Subnet: 10.1.0.0/24", "Tags: No Tags" })
            Assert.Contains(expected, vm);
        Assert.Contains("Tags: env: prod", Text(await Section("Asset/Summary/Azure.aspx?AssetID=7&type=73&vmid=")));
        // without the asset page's vmid the virtual machine is not looked up
        Assert.Equal("", (await Section("Asset/Summary/Azure.aspx?AssetID=6&type=72&vmid=")).Trim());
    }

    [Fact]
    public async Task ChromeOsSectionShowsTheDeviceAndItsUsersOnlyForChromeOsAssets()
    {
        var html = await Section("Asset/Summary/ChromeOsSummaryData.aspx?AssetID=8&type=84");
        var page = Text(html);
        foreach (var expected in new[] { "Last user:", "Alice Smith", "OS version: 120.0.6099", "Boot mode: Verified", "Last sync: 2026-12-01 08:00:00", "ACTIVE", "/Staff", "dev-42" })
            Assert.Contains(expected, page);
        Assert.Contains("user.aspx?username=asmith&amp;userdomain=CORP", html);
        Assert.Equal("", (await Section("Asset/Summary/ChromeOsSummaryData.aspx?AssetID=1&type=-1")).Trim());
    }

    [Fact]
    public async Task OtBusConfigurationsStartAtTheMainModuleAndMarkTheAskedModule()
    {
        // asked for the sensor two levels down: the tree from the main module's racks, the sensor and its parent marked
        var html = await Section("Asset/Ot/BusConfigs.aspx?moduleId=aaaaaaaa-0000-4000-8000-000000000003");
        var page = Text(html);
        Assert.Contains("Rack 0 Backplane", page);
        Assert.Contains("2 IO module IoModule ET200 6ES7 131", page);
        Assert.Contains("Channels: 16", page);
        Assert.Contains("Sub bus Profibus", page);
        Assert.Contains("1 Pressure sensor Sensor PS-1 P-100", page);
        Assert.DoesNotContain("Hidden", page);                  // index -1 is left out
        Assert.Matches("otSelectedModuleParent[^<]*<td[^>]*>2<", html);
        Assert.Matches("otSelectedModule\"[^<]*<td[^>]*>1<", html);
        Assert.Equal("", (await Section("Asset/Ot/BusConfigs.aspx?moduleId=")).Trim());
    }

    [Fact]
    public async Task FeatureToggledSectionsAreEmptyWhileTheirFeatureIsOff()
    {
        // OT module data and monitor specifications show only with SyncOtDataToClassic / ProductivityDisplays on (off here)
        Assert.Equal("", (await Section("Asset/Summary/Ot.aspx?AssetID=3&type=296")).Trim());
        Assert.Equal("", (await Section("Asset/Summary/ExtendedDisplay.aspx?AssetID=10&type=208")).Trim());
    }
}
