using System.Text.RegularExpressions;

namespace WebConsole.Tests;

/// <summary>WR-3 (W4): the configuration pages of cloud and MDM assets no link of the console opens yet (web-remaining.md §6): an Intune
/// device's and a Workspace ONE UEM device's applications and details, a Chrome OS device's configuration page and its sections, the AWS
/// network frame of the AWS configuration page, Asset/AwsConfig.aspx. Their data lies behind the licence check, which no test passes: the
/// pages are read up to it.</summary>
public class AssetCloudConfigPagesFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr3cloud", true);

    public AssetCloudConfigPagesFixture()
    {
        Site.Sql(@"INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, IPAddress, Mac, Lastseen) VALUES
             (8, 'CHROMEBOOK-1', 'CHROMEBOOK-1', 84, NULL, NULL, NOW()), (9, 'CHROMEBOOK-2', 'CHROMEBOOK-2', 84, NULL, NULL, NOW()),
             (31, 'i-0abc', 'i-0abc', 231, '172.31.0.10', '0A0000000001', NOW()), (32, 'vpc-01', 'vpc-01', 76, NULL, NULL, NOW()),
             (50, 'PIXEL-7', 'PIXEL-7', 200, NULL, NULL, NOW()), (51, 'IPHONE-JS', 'IPHONE-JS', 206, NULL, NULL, NOW());
            INSERT INTO tblADusers (Username, Userdomain, Displayname, Email, UPN) VALUES ('asmith', 'CORP', 'Alice Smith', 'asmith@corp.example', 'asmith@corp.example');
            INSERT INTO tblChromeOs (AssetID, AnnotatedUser, OsVersion, Status, DeviceId, OrgUnitPath) VALUES (8, 'asmith@corp.example', '120.0.6099', 'ACTIVE', 'dev-42', '/Staff'),
             (9, NULL, '119.0.1', 'ACTIVE', 'dev-43', '/Staff');
            INSERT INTO tblChromeOsVolumes (ChromeOsId, VolumeId, StorageFree, StorageTotal) SELECT ChromeOsId, 'stateful', 8589934592, 34359738368 FROM tblChromeOs WHERE AssetID = 8;
            INSERT INTO tblChromeOsTpm (ChromeOsId, Family, FirmwareVersion, ManufacturerCode, SpecLevel) SELECT ChromeOsId, '322E3000', '1.0', 'IFX', '2.0' FROM tblChromeOs WHERE AssetID = 8;
            INSERT INTO tblChromeOsRecentUsers (ChromeOsId, Email) SELECT ChromeOsId, 'bjones@corp.example' FROM tblChromeOs WHERE AssetID = 8;
            INSERT INTO tblChromeOsRecentUsers (ChromeOsId, Email) SELECT ChromeOsId, 'asmith@corp.example' FROM tblChromeOs WHERE AssetID = 8;
            INSERT INTO tblChromeOsActiveTimeRanges (ChromeOsId, `Date`, ActiveTime) SELECT ChromeOsId, '2026-12-17', 7200000 FROM tblChromeOs WHERE AssetID = 8;
            UPDATE tblAssets JOIN tblChromeOs ON tblChromeOs.AssetID = tblAssets.AssetID SET tblAssets.ChromeOsId = tblChromeOs.ChromeOsId;
            INSERT INTO tblIntuneDevice (Id, AssetId, DeviceName, OsName, OsVersion, Imei) VALUES (7, 50, 'Pixel of Alice', 'Android', '14', '356938035643809'),
             (8, 50, 'Pixel (second tenant)', 'Android', '14', NULL);
            INSERT INTO tblIntuneApplication (Id, DisplayName, Version, SizeInByte) VALUES (1, 'Outlook', '4.2350', 204800), (2, 'Teams', '1416', NULL);
            INSERT INTO tblIntuneDeviceApplication (IntuneDeviceId, IntuneApplicationId) VALUES (7, 1), (7, 2), (8, 1);
            INSERT INTO tblAirWatchOrganizationGroup (AirWatchOrganizationGroupId) VALUES (3);
            INSERT INTO tblAirWatchDevice (AirWatchDeviceId, AssetId, AirWatchOrganizationGroupId, OsName, OsVersion, Imei, LastEnrolledOn) VALUES (4, 51, 3, 'iOS', '17.2', '352099001761481', '2026-02-01 12:00:00');
            INSERT INTO tblAirWatchApplication (AirWatchDeviceId, Name, Version, BuildVersion, Status, Size, ApplicationIdentifier, Type, IsManaged) VALUES
             (4, 'Boxer', '6.1', '6.1.0.12', 'Installed', 102400, 'com.air-watch.boxer', 'Public', 1), (4, 'Notes', '17.2', NULL, 'Installed', 0, 'com.apple.mobilenotes', 'System', 0);");
    }

    public async Task<HttpClient> Admin()
    {
        var browser = Site.Browser();
        await ConsoleSite.PostLogin(browser, Site.Url("login.aspx"), "", "", "defaultuser");
        return browser;
    }

    public void Dispose() => Site.Dispose();
}

public class AssetCloudConfigPagesTests(AssetCloudConfigPagesFixture fx) : IClassFixture<AssetCloudConfigPagesFixture>
{
    private static string Text(string html) => Regex.Replace(Regex.Replace(html, "<[^>]*>", " "), @"(\s|&nbsp;)+", " ");

    private async Task<HttpResponseMessage> Get(string path)
    {
        using var admin = await fx.Admin();
        return await admin.GetAsync(fx.Site.Url(path));
    }

    private async Task<string> Page(string path)
    {
        var response = await Get(path);
        Assert.Equal(200, (int)response.StatusCode);
        return await response.Content.ReadAsStringAsync();
    }

    private const string Unlicensed = "You're missing out on additional information because of your license type";

    [Fact]
    public async Task MdmDevicePagesShowTheAssetAndStopAtTheLicence()
    {
        foreach (var (path, asset, data) in new[]
                 {
                     ("Asset/Intune/IntuneApplications.aspx?AssetID=50", "PIXEL-7", "Outlook"), ("Asset/Intune/IntuneDeviceDetails.aspx?AssetID=50", "PIXEL-7", "Pixel of Alice"),
                     ("Asset/VMwareWorkspaceOneUEM/VMwareWorkspaceOneUEMApplications.aspx?AssetID=51", "IPHONE-JS", "Boxer"),
                     ("Asset/VMwareWorkspaceOneUEM/VMwareWorkspaceOneUEMDeviceDetails.aspx?AssetID=51", "IPHONE-JS", "352099001761481"),
                 })
        {
            var page = Text(await Page(path));
            Assert.Contains(asset, page);            // the asset master's header
            Assert.Contains(Unlicensed, page);
            Assert.DoesNotContain(data, page);
        }
        // an asset that is not there: the asset master sends the browser on
        var missing = await Get("Asset/Intune/IntuneApplications.aspx?AssetID=999");
        Assert.Equal("/AssetNotFound.aspx", missing.Headers.Location?.OriginalString);
    }

    [Fact]
    public async Task ChromeOsConfigurationFramesTheChosenSectionOfTheAssetsDevice()
    {
        // only the asset is given: the device is found from it
        var volumes = await Page("Asset/ChromeOs/ChromeOsConfig.aspx?AssetID=8&subdet=Volumes");
        Assert.Matches("src=\"/Asset/ChromeOs/ConfigDataTableView.aspx\\?subdet=Volumes&amp;AssetID=8&amp;ChromeOsId=[1-9]", volumes);
        Assert.Contains("images/diskpartition.png", volumes);
        Assert.Contains("/Asset/ChromeOs/ConfigObjectView.aspx?subdet=ChromeOsEntity", await Page("Asset/ChromeOs/ChromeOsConfig.aspx?AssetID=8&subdet=ChromeOsEntity"));

        var list = Text(await Page("Asset/ChromeOs/ConfigDataTableView.aspx?AssetID=8&subdet=volumes"));
        Assert.Contains("Volume ID Storage free Storage total " + Unlicensed, list);
        Assert.Contains("Family Firmware version Manufacturer code Spec level Model number Vendor specific", Text(await Page("Asset/ChromeOs/ConfigDataTableView.aspx?AssetID=8&subdet=tpm")));
        Assert.Contains("Date Active Time", Text(await Page("Asset/ChromeOs/ConfigDataTableView.aspx?AssetID=8&subdet=uptime")));
        Assert.Contains("No information found", Text(await Page("Asset/ChromeOs/ConfigDataTableView.aspx?AssetID=9&subdet=volumes")));
        var device = Text(await Page("Asset/ChromeOs/ConfigObjectView.aspx?AssetID=8&subdet=chromeosentity"));
        Assert.Contains(Unlicensed, device);
        Assert.DoesNotContain("dev-42", device);
    }

    [Fact]
    public async Task ChromeOsSummaryOfTheAssetPageListsTheDevicesTpmAndVolumeSections()
    {
        string Device(string page) => Regex.Match(page, @"'Asset/ChromeOs/ChromeOsSummary.aspx', true, '&ChromeOsId=(\d+)'").Groups[1].Value;
        string withData = Device(await Page("asset.aspx?AssetID=8")), without = Device(await Page("asset.aspx?AssetID=9"));
        var summary = Text(await Page($"Asset/ChromeOs/ChromeOsSummary.aspx?AssetID=8&ChromeOsId={withData}"));
        Assert.Contains("Trusted platform modules Family Firmware version Manufacturer code Spec level Model number Vendor specific " + Unlicensed, summary);
        Assert.Contains("Volumes Volume ID Storage free Storage total " + Unlicensed, summary);
        Assert.Equal("", (await Page($"Asset/ChromeOs/ChromeOsSummary.aspx?AssetID=9&ChromeOsId={without}")).Trim());   // neither section
    }

    [Fact]
    public async Task AwsNetworkFrameListsTheAddressesHeadingsBehindTheLicence()
    {
        Assert.Contains("src=\"/Asset/Aws/SummarySections/Network.aspx?assetid=31\"", await Page("Asset/Aws/SummarySections/awsconfig.aspx?AssetID=31&subdet=AWSNetwork"));
        var network = Text(await Page("Asset/Aws/SummarySections/Network.aspx?assetid=31"));
        Assert.Contains("IP Address MAC Address Connection Last Seen " + Unlicensed, network);
        Assert.DoesNotContain("172.31.0.10", network);
        Assert.Contains("No information found", Text(await Page("Asset/Aws/SummarySections/Network.aspx?assetid=32")));   // a VPC has no address
        Assert.Equal("", (await Page("Asset/AwsConfig.aspx")).Trim());
    }
}
