using System.Text.RegularExpressions;

namespace WebConsole.Tests;

/// <summary>web-hw-win: the Windows hardware tab's system product, last logon, scanned registry and scanned files sections, over rows in
/// the values a Windows scan of the stand-in computer WINLAB01 saves (AgentWindowsScanTests, WindowsScanTests), on a database of their own.</summary>
public class AssetHardwareWindowsTabsFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_wwin_webconsole", true);

    public AssetHardwareWindowsTabsFixture()
    {
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Lastseen) VALUES (41, 'WINLAB01', 'WINLAB01', -1, NOW()), (42, 'WIN-42', 'WIN-42', -1, NOW())");
        Site.Sql("INSERT INTO tblComputerSystemProduct (AssetID, UUID, Name, Vendor, Version, Lastchanged) VALUES (41, '4C4C4544-0031-3310-8050-B4C04F4A3332', 'Lab PC 3000', 'LabVendor', '1.0', NOW())");
        Site.Sql("INSERT INTO tblCPlogoninfo (AssetID, Domain, Username, logontime) VALUES (41, 'LAB', 'anna', '2026-12-17 08:30'), (41, 'WINLAB01', 'labuser', '2026-12-18 09:00')");
        Site.Sql("INSERT INTO tblRegistry (AssetID, Regkey, Valuename, Value, Lastchanged) VALUES (41, 'HKEY_LOCAL_MACHINE\\\\SOFTWARE\\\\Lab\\\\Agent', 'Version', '7.1.2', NOW())");
        Site.Sql("INSERT INTO tblFileVersions (AssetID, FilePathfull, Found, FileVersion, CompanyName, Filesize, LastChanged) VALUES " +
                 "(41, 'c:\\\\windows\\\\system32\\\\notepad.exe', 1, '10.0.19041.3570', 'Microsoft Corporation', 201216, NOW()), (41, 'c:\\\\windows\\\\system32\\\\nolab.exe', 0, NULL, NULL, NULL, NOW())");
    }

    public async Task<HttpClient> Admin()
    {
        var browser = Site.Browser();
        await ConsoleSite.PostLogin(browser, Site.Url("login.aspx"), "", "", "defaultuser");
        return browser;
    }

    public void Dispose() => Site.Dispose();
}

public class AssetHardwareWindowsTabsTests(AssetHardwareWindowsTabsFixture fx) : IClassFixture<AssetHardwareWindowsTabsFixture>
{
    private static string Text(string html) => Regex.Replace(System.Net.WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", " ")), @"\s+", " ");

    [Fact]
    public async Task WindowsHardwareTabShowsEachSectionTheScanSaved()
    {
        using var admin = await fx.Admin();
        foreach (var (query, shown) in new[]
                 {
                     ("maindet=hardware&cfgname=COMPSYSPROD&subdet=SystemProduct&long=1",
                      "SystemProduct Name: Lab PC 3000 Vendor: LabVendor Version: 1.0 UUID: 4C4C4544-0031-3310-8050-B4C04F4A3332"),
                     // the latest logon first
                     ("maindet=userinfo&subdet=logoninfo", "Domain User Logon time WINLAB01 labuser 2026-12-18 09:00:00 LAB anna 2026-12-17 08:30:00"),
                     ("maindet=extra&cfgname=Registry&subdet=Registry&long=1", "Registry Regkey: HKEY_LOCAL_MACHINE\\SOFTWARE\\Lab\\Agent Valuename: Version Value: 7.1.2"),
                     // a file not found shows only its path; the size the service keeps in bytes shows as the page's kilobytes
                     ("maindet=extra&cfgname=Files&subdet=File&long=1",
                      "File 1 File: c:\\windows\\system32\\nolab.exe Found: False File 2 File: c:\\windows\\system32\\notepad.exe Found: True FileVersion: 10.0.19041.3570 CompanyName: Microsoft Corporation Size: 196.5 KB"),
                 })
        {
            var response = await admin.GetAsync(fx.Site.Url($"hardware.aspx?AssetID=41&{query}"));
            Assert.Equal(200, (int)response.StatusCode);
            Assert.Contains(shown, Text(await response.Content.ReadAsStringAsync()));
        }
        // another asset has none of them
        Assert.Contains("No information found", Text(await admin.GetStringAsync(fx.Site.Url("hardware.aspx?AssetID=42&maindet=extra&cfgname=Registry&subdet=Registry&long=1"))));
    }
}
