using System.Text.RegularExpressions;

namespace WebConsole.Tests;

/// <summary>wmi-sect: the Windows hardware tab's device and configuration sections whose tables the WMI scan fills (processes, monitor,
/// USB controller), over rows in the values the WMI scan of the stand-in computer WINLAB04 saves (PrineMex WindowsDeviceSectionsTests),
/// on a database of their own.</summary>
public class AssetHardwareWindowsDevicesFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_wsec_webconsole", true);

    public AssetHardwareWindowsDevicesFixture()
    {
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Lastseen) VALUES (51, 'WINLAB04', 'WINLAB04', -1, NOW()), (52, 'WIN-52', 'WIN-52', -1, NOW())");
        Site.Sql("INSERT INTO tblProcesses (AssetID, Caption, ExecutablePath, Threadcount, Priority, Lastchanged) VALUES " +
                 "(51, 'explorer.exe', 'C:\\\\Windows\\\\explorer.exe', 74, 8, '2026-12-19 10:00'), (51, 'System Idle Process', NULL, 8, 0, '2026-12-19 10:00')");
        Site.Sql("INSERT INTO tblDesktopMonitor (AssetID, Availability, Caption, DeviceID, MonitorManufacturer, PixelsPerXLogicalInch, PixelsPerYLogicalInch, ScreenHeight, ScreenWidth, PNPDeviceID, Lastchanged) " +
                 "VALUES (51, 3, 'Generic PnP Monitor', 'DesktopMonitor1', '(Standard monitor types)', 96, 96, 1080, 1920, 'DISPLAY\\\\LAB2401', '2026-12-19 10:00')");
        Site.Sql("INSERT INTO tblUSBController (AssetID, Caption, Manufacturer, ProtocolSupported, Lastchanged) VALUES (51, 'Intel(R) USB 3.1 eXtensible Host Controller', 'Generic USB xHCI Host Controller', 16, '2026-12-19 10:00')");
    }

    public async Task<HttpClient> Admin()
    {
        var browser = Site.Browser();
        await ConsoleSite.PostLogin(browser, Site.Url("login.aspx"), "", "", "defaultuser");
        return browser;
    }

    public void Dispose() => Site.Dispose();
}

public class AssetHardwareWindowsDevicesTests(AssetHardwareWindowsDevicesFixture fx) : IClassFixture<AssetHardwareWindowsDevicesFixture>
{
    private static string Text(string html) => Regex.Replace(System.Net.WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", " ")), @"\s+", " ");

    [Fact]
    public async Task WindowsHardwareTabShowsTheDeviceSectionsTheWmiScanSaved()
    {
        using var admin = await fx.Admin();
        foreach (var (query, shown) in new[]
                 {
                     ("maindet=windows&cfgname=process&subdet=processes",
                      "Caption ExecutablePath Threadcount Priority explorer.exe C:\\Windows\\explorer.exe 74 8 System Idle Process 8 0"),
                     ("maindet=display&cfgname=DESKTOPMON&subdet=Desktopmonitor&long=1",
                      "Desktopmonitor Availability: 3 Caption: Generic PnP Monitor DeviceID: DesktopMonitor1 MonitorManufacturer: (Standard monitor types) " +
                      "PixelsPerXLogicalInch: 96 PixelsPerYLogicalInch: 96 ScreenHeight: 1080 ScreenWidth: 1920 PNPDeviceID: DISPLAY\\LAB2401"),
                     ("maindet=hardware&cfgname=USBCONTROLLER&subdet=Usb&long=1",
                      "Usb Caption: Intel(R) USB 3.1 eXtensible Host Controller Manufacturer: Generic USB xHCI Host Controller ProtocolSupported: 16"),
                 })
        {
            var response = await admin.GetAsync(fx.Site.Url($"hardware.aspx?AssetID=51&{query}"));
            Assert.Equal(200, (int)response.StatusCode);
            Assert.Contains(shown, Text(await response.Content.ReadAsStringAsync()));
        }
        // another asset has none of them
        Assert.Contains("No information found", Text(await admin.GetStringAsync(fx.Site.Url("hardware.aspx?AssetID=52&maindet=hardware&cfgname=USBCONTROLLER&subdet=Usb&long=1"))));
    }
}
