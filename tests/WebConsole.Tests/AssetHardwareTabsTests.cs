using System.Text.RegularExpressions;

namespace WebConsole.Tests;

/// <summary>web-hw: the Mac hardware tab's sections and the Windows hardware tab's firewall rules, over rows as the scanning service
/// saves a Mac's agent scan (MacRepository) and a Windows computer's firewall rules (FirewallManager), on a database of their own.</summary>
public class AssetHardwareTabsFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_whw_webconsole", true,
        appSettings: new Dictionary<string, string> { ["FeatureToggle.FirewallRulesMacScanning"] = "1" });

    public AssetHardwareTabsFixture()
    {
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Lastseen) VALUES (30, 'annas-mbp', 'annas-mbp', 13, NOW()), (31, 'WIN-31', 'WIN-31', -1, NOW())");
        Site.Sql("INSERT INTO tblMacOSInfo (AssetID, SystemVersion, KernelVersion, BootVolume, ComputerName, lastchanged) VALUES (30, 'macOS 14.2 (23C64)', 'Darwin 23.2.0', 'Macintosh HD', 'annas-mbp', NOW())");
        Site.Sql("INSERT INTO tblMacHwOverview (AssetID, MachineName, MachineModel, CPUType, NrOfCPUs, Memory, SerialNumber, Lastchanged) VALUES (30, 'MacBook Pro', 'MacBookPro18,3', 'Apple M1 Pro', 1, '16 GB', 'C02XK1ABCD', NOW())");
        Site.Sql("INSERT INTO tblMacMemory (AssetID, Name, Size, Speed, Type, Status, Lastchanged) VALUES (30, 'BANK 0/DIMM0', '8 GB', '6400 MHz', 'LPDDR5', 'OK', NOW()), (30, 'BANK 1/DIMM0', '8 GB', '6400 MHz', 'LPDDR5', 'OK', NOW())");
        Site.Sql("INSERT INTO tblMacModems (AssetID, Model, InterfaceType, Modulation, Lastchanged) VALUES (30, 'USB Modem 56k', 'USB', 'V.92', NOW())");
        Site.Sql("INSERT INTO tblMacFireWires (AssetID, Name, MaxSpeed, Lastchanged) VALUES (30, 'FireWire Bus', 'Up to 800 Mb/sec', NOW())");
        Site.Sql("INSERT INTO tblMacDisplays (AssetID, Name, DisplayType, BuiltIn, Resolution, Main, Online, Lastchanged) VALUES (30, 'Apple M1 Pro', 'Built-in Liquid Retina XDR Display', 'true', '3024 x 1964 Retina', 'true', 'true', NOW())");
        Site.Sql("INSERT INTO tblMacNetworkVolumes (AssetID, Name, AutoMounted, MountedFrom, MountPoint, Type, Lastchanged) VALUES (30, 'share', 'false', '//anna@nas/share', '/Volumes/share', 'smbfs', NOW())");
        Site.Sql("INSERT INTO tblMacDiscBurning (AssetID, Name, Firmware, Interconnect, DVDWrite, Lastchanged) VALUES (30, 'HL-DT-ST DVDRW GX40N', 'RQ00', 'USB', '-R, -RW, +R, +RW', NOW())");
        Site.Sql("INSERT INTO tblMacPartitions (AssetID, Size, Filesystem, Used, Available, Percentage, MountedOn) VALUES (30, '460Gi', '/dev/disk3s1', '200Gi', '260Gi', '44%', '/')");
        Site.Sql("INSERT INTO tblMacFirewall (MacFirewallId, AssetId, GlobalState, LoggingEnabled, StealthEnabled) VALUES (5, 30, 'On', 'Yes', 'No')");
        Site.Sql("INSERT INTO tblApplicationRule (MacFirewallId, Name, State, Lastchanged) VALUES (5, 'zoom.us', 'Allow incoming connections', NOW())");
        Site.Sql("INSERT INTO tblServiceRule (MacFirewallId, Name, State, Lastchanged) VALUES (5, 'Remote Login (SSH)', 'Allow incoming connections', NOW())");
        Site.Sql("INSERT INTO tblFirewallRule (AssetID, KeyName, Name, Action, Active, Direction, Protocol, Profiles, LocalPorts, Application, Lastchanged) VALUES " +
                 "(31, '{A1}', 'Remote Desktop - User Mode (TCP-In)', 'Allow', 1, 'In', 6, 'Domain,Private', '3389', '%SystemRoot%\\\\system32\\\\svchost.exe', NOW()), " +
                 "(31, '{B2}', 'Block telemetry', 'Block', 1, 'Out', 6, 'All', NULL, 'C:\\\\Tools\\\\agent.exe', NOW())");
    }

    public async Task<HttpClient> Admin()
    {
        var browser = Site.Browser();
        await ConsoleSite.PostLogin(browser, Site.Url("login.aspx"), "", "", "defaultuser");
        return browser;
    }

    public void Dispose() => Site.Dispose();
}

public class AssetHardwareTabsTests(AssetHardwareTabsFixture fx) : IClassFixture<AssetHardwareTabsFixture>
{
    private static string Text(string html) => Regex.Replace(System.Net.WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", " ")), @"\s+", " ");

    [Fact]
    public async Task MacHardwareTabShowsEachSectionTheScanSaved()
    {
        using var admin = await fx.Admin();
        foreach (var (subdet, shown) in new[]
                 {
                     ("MacOS&long=1", "System version: macOS 14.2 (23C64)"), ("macOS&long=1", "Boot volume: Macintosh HD"),
                     ("System&long=1", "Serial number: C02XK1ABCD"), ("Memorydevices&long=1", "Memorydevices 2 Name: BANK 1/DIMM0"),
                     ("Modem&long=1", "Interface type: USB"), ("Firewire&long=1", "Maximum speed: Up to 800 Mb/sec"),
                     ("Display&long=1", "Resolution: 3024 x 1964 Retina"), ("NetworkVolumes", "share //anna@nas/share /Volumes/share smbfs false"),
                     ("Cdrom&long=1", "Firmware: RQ00"), ("Diskpartition&long=0", "/dev/disk3s1 460Gi 200Gi 260Gi 44% /"),
                 })
        {
            var response = await admin.GetAsync(fx.Site.Url($"hardwaremac.aspx?AssetID=30&maindet=applemac&subdet={subdet}"));
            Assert.Equal(200, (int)response.StatusCode);
            Assert.Contains(shown, Text(await response.Content.ReadAsStringAsync()));
        }
        // the OS row links the firewall rules with the toggle on; the service rules follow the application rules
        var firewall = Text(await admin.GetStringAsync(fx.Site.Url("hardwaremac.aspx?AssetID=30&maindet=applemac&subdet=firewall")));
        Assert.Contains("OS Firewall rules Rule type Name State Application zoom.us Allow incoming connections Service Remote Login (SSH) Allow incoming connections", firewall);
        // another asset has none of them
        Assert.Contains("No information found", Text(await admin.GetStringAsync(fx.Site.Url("hardwaremac.aspx?AssetID=31&maindet=hardware&subdet=System&long=1"))));
    }

    [Fact]
    public async Task WindowsHardwareTabsFirewallRulesReportListsTheAssetsRules()
    {
        using var admin = await fx.Admin();
        var tab = await admin.GetStringAsync(fx.Site.Url("hardware.aspx?AssetID=31&maindet=configuration&cfgname=firewallrules&subdet=firewallrules&icon=firewall"));
        Assert.Contains("ReportInsert.aspx?det=web50WindowsFirewallRules&@AssetID=31&", tab);
        // the report's rows, as its table loads them
        var rules = await admin.GetStringAsync(fx.Site.Url("ReportJson.aspx?det=web50WindowsFirewallRules&%40AssetID=31&top=100&page=1"));
        Assert.Contains("[\"Block telemetry\",\"Out\",\"Block\",\"True\"", rules);
        Assert.Contains("[\"Remote Desktop - User Mode (TCP-In)\",\"In\",\"Allow\",\"True\",\"Domain,Private\",\"6\",\"3389\"", rules);
        Assert.Contains("\"Total\":2", rules);
        Assert.Contains("\"Total\":0", await admin.GetStringAsync(fx.Site.Url("ReportJson.aspx?det=web50WindowsFirewallRules&%40AssetID=30&top=100&page=1")));
    }
}
