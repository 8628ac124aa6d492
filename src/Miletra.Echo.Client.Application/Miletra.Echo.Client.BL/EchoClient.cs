// The agent's loop. Each round scans this computer and hands the scan to the scanning server's /lsagent (the form EchoManager
// reads: Action, Asset = the agent key, ClientVersion, OperatingSystem, the gzip scan file ScanFile); the server answers the agent's
// configuration, whose next scan time sets the next round. When the agent's group updates its agents and the server offers a newer
// version, the installer is fetched (Update) and run only when its signature holds (UpdateHelper). A refused or failed round is
// tried again after RetryInterval.
// The scan: on Linux the Linux scan's sections (the commands the scanning server runs over SSH, run here) as the JSON the server
// reads for an agent of this version (ComputerScanResult fields + LinuxScanResult). On Windows the sections that make the asset
// (computer system and product, OS, BIOS, processors, network adapters) read through WMI on this computer and the uninstall keys'
// programs, the logged-on user's MS Store apps (MsStoreScanningManager) among them, the firewall's rules (FirewallManager), the
// drivers (DriverScanner) and the local computer's certificates (CertificateScanningService), as the XML PushScanningService reads
// from the agent queue. The Mac scan is not written: there the agent asks for its configuration only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Miletra.Echo.Client.BL.Helper;
using Miletra.Echo.Client.BL.Scanning.Windows;
using Miletra.Echo.Client.BL.Security;
using Miletra.Echo.Client.IBL;
using Miletra.Echo.Server.Domain;
using Miletra.Echo.Shared.Tools;
using Miletra.PassiveScanning.Domain.Parsers;
using Miletra.Scanning.Windows.CertificateScanning;
using Miletra.Scanning.Windows.DriverScanning;
using Miletra.Scanning.Windows.FirewallScanning;
using Miletra.Scanning.Windows.MsStore;
using Newtonsoft.Json.Linq;
using PrineMex.BL.Echo.Enums;
using PrineMex.Domain.Mac;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Wmi;
using PrineMex.Utilities.Xml;
using PrineMex.Utilities.Zipping;

namespace Miletra.Echo.Client.BL;

public partial class EchoClient : IEchoClient
{
    public static readonly TimeSpan RetryInterval = TimeSpan.FromMinutes(10);
    private static readonly TimeSpan ShortestWait = TimeSpan.FromSeconds(10);
    private const string IniSection = "Server";

    private readonly CommunicationFactory _communicationFactory;
    private readonly UpdateHelper _updateHelper;
    private readonly ScanConfig _scanConfig;
    private readonly IniFileManagerCore _iniFile;
    private readonly FileSystem _fileSystem;
    private readonly DriverScanner _driverScanner;
    private readonly CertificateScanningService _certificateScanningService;
    private readonly MsStoreScanningManager _msStoreScanningManager;
    private readonly ConfigSettingsProvider _settings;
    private readonly FirewallManager _firewallManager;
    private readonly InstallerSignatureVerifier _installerSignatureVerifier;

    public EchoClient(CommunicationFactory communicationFactory, UpdateHelper updateHelper, ScanConfig scanConfig, IniFileManagerCore iniFile, FileSystem fileSystem,
        DriverScanner driverScanner, CertificateScanningService certificateScanningService, MsStoreScanningManager msStoreScanningManager,
        ConfigSettingsProvider settings, FirewallManager firewallManager, InstallerSignatureVerifier installerSignatureVerifier)
    {
        _communicationFactory = communicationFactory;
        _updateHelper = updateHelper;
        _scanConfig = scanConfig;
        _iniFile = iniFile;
        _fileSystem = fileSystem;
        _driverScanner = driverScanner;
        _certificateScanningService = certificateScanningService;
        _msStoreScanningManager = msStoreScanningManager;
        _settings = settings;
        _firewallManager = firewallManager;
        _installerSignatureVerifier = installerSignatureVerifier;
    }

    public void RunLsAgentProcess()
    {
        LoadSettings();
        using var http = _communicationFactory.Create();
        while (true)
        {
            DateTime next;
            try
            {
                next = RunRound(http);
            }
            catch (Exception ex)
            {
                Logger.Error($"Scan round with {_scanConfig.LsAgentUri} failed", ex);
                next = DateTime.UtcNow + RetryInterval;
            }
            Logger.Info($"Next round at {next:u}");
            SleepUntil(next, Thread.Sleep);
        }
    }

    /// <summary>Sleeps until the next round, at least ShortestWait; Thread.Sleep takes at most Int32.MaxValue ms (24.8 days), so a
    /// longer wait (a monthly schedule) is slept a day at a time.</summary>
    internal static void SleepUntil(DateTime next, Action<TimeSpan> sleep)
    {
        for (var wait = next - DateTime.UtcNow < ShortestWait ? ShortestWait : next - DateTime.UtcNow; wait > TimeSpan.Zero; wait = next - DateTime.UtcNow)
            sleep(wait < TimeSpan.FromDays(1) ? wait : TimeSpan.FromDays(1));
    }

    /// <summary>The server and the agent key from LsAgent.ini; a key is made and written there when it has none.</summary>
    public void LoadSettings()
    {
        _scanConfig.ServerAddress = _iniFile.Read(IniSection, "Address");
        if (string.IsNullOrWhiteSpace(_scanConfig.ServerAddress))
            throw new InvalidOperationException($"{_iniFile.FilePath}: no scanning server address ([{IniSection}] Address=)");
        _scanConfig.Port = int.TryParse(_iniFile.Read(IniSection, "Port"), out var port) ? port : 9524;
        _scanConfig.AgentKey = _iniFile.Read(IniSection, "AgentKey");
        if (string.IsNullOrWhiteSpace(_scanConfig.AgentKey))
        {
            _scanConfig.AgentKey = Guid.NewGuid().ToString();
            _iniFile.Write(IniSection, "AgentKey", _scanConfig.AgentKey);
        }
        Logger.Info($"Agent {_scanConfig.AgentKey} ({_settings.OperatingSystemFamily} {_settings.ClientVersion}) scans for {_scanConfig.LsAgentUri}");
    }

    /// <summary>One round: the scan handed in (the configuration asked for where there is no scan), the answer read, the update
    /// taken when offered; when the next round is due (UTC).</summary>
    public DateTime RunRound(HttpClient http)
    {
        var scan = _settings.OperatingSystemFamily switch
        {
            OperatingSystemFamily.Linux => ZippingUtils.Compress(Encoding.UTF8.GetBytes(ScanLinux())),
            OperatingSystemFamily.Windows => ZippingUtils.Compress(Encoding.UTF8.GetBytes(ScanWindows())),
            _ => null,
        };
        if (scan == null)
            Logger.Info($"The {_settings.OperatingSystemFamily} scan is not written: asking for the configuration only");
        using var response = Post(http, scan == null ? RequestAction.Config : RequestAction.Scan, scan);
        if (response.StatusCode != HttpStatusCode.OK)
        {
            Logger.Warn($"{_scanConfig.LsAgentUri} answered {(int)response.StatusCode} {response.ReasonPhrase}: {response.Content.ReadAsStringAsync().GetAwaiter().GetResult()}");
            return DateTime.UtcNow + RetryInterval;
        }
        var config = ProtoBuf.Serializer.Deserialize<LsAgentConfig>(response.Content.ReadAsStream());
        _scanConfig.Current = config;
        Logger.Info($"{(scan == null ? "Configuration read" : $"Scan ({scan.Length} bytes) handed in")}: group {config.GroupId}, next scan {config.NextScan:u}, " +
                    $"server's agent version {config.Version}{(config.AutoUpdate ? ", updates on" : "")}");
        if (config.AutoUpdate && Version.TryParse(config.Version, out var offered) && offered > _settings.ClientVersion)
            Update(http);
        return config.NextScan;
    }

    /// <summary>This computer's Linux scan, as the JSON EchoManager reads it.</summary>
    public string ScanLinux()
    {
        var result = DeviceScanHelpers.ScanLinux(new LocalDataSource(), new SystemCommands(), new ProcessorCommands(), new SoftwareCommands(), new HardDiskCommands(), new NetworkDetectionCommands(),
            new LinuxHardwareCommands(new HalCommandsCommon(), new PciCardCommands(), new GraphicsCardCommands(), new SoundCardCommands(), new OpticalDriveCommands(),
                new VolumeCommands(), new SmbiosCommandsCommon(), new BaseboardCommands(), new BiosCommands(), new EnclosureCommands(), new MemoryControllerCommands(),
                new MemoryDeviceCommands(), new MemoryModuleCommands()));
        var json = JObject.FromObject(result);
        json["ScanResultType"] = (int)ScanResultType.Linux;
        json["LsAgentVersion"] = _settings.ClientVersion.ToString();
        json["MacAddresses"] = new JArray(result.NetworkDetection?.Select(n => n.Mac).Where(mac => !string.IsNullOrEmpty(mac) && mac != "00:00:00:00:00:00").Distinct().ToArray() ?? Array.Empty<string>());
        Logger.Info($"Scanned {result.System?.NetworkNodeHostname}: {result.System?.OsRelease}, {result.NetworkDetection?.Count ?? 0} interfaces, {result.Software?.Count ?? 0} packages");
        return json.ToString(Newtonsoft.Json.Formatting.None);
    }

    /// <summary>The Windows sections as WMI gives them (a section's items with their properties, the table columns of the service's
    /// own WMI scan) and the uninstall keys' software, with the computer's own values at the top: the XML PushScanningService reads.</summary>
    public string ScanWindows()
    {
        var wmi = new ManagementScope(@"root\cimv2");
        wmi.Connect();
        List<WmiResultDictionary> Query(string wmiClass) => WmiUtils.GetForwardOnlyObjectCollection($"SELECT * FROM {wmiClass}", wmi, WmiQueryTimeout.TotalSeconds);
        var details = new XElement("Details");
        var read = new Dictionary<string, List<WmiResultDictionary>>();
        foreach (var (section, wmiClass) in WindowsSections)
        {
            try
            {
                read[section] = Query(wmiClass);
                details.Add(new XElement(section, read[section].Select(item => new XElement("ITEM",
                    item.Where(p => p.Value != null).Select(p => new XElement(p.Key, new XAttribute("value", WmiValue(p.Value))))))));
            }
            catch (Exception ex)
            {
                Logger.Warn($"{section} ({wmiClass}) not read: {ex.Message}");
            }
        }
        details.Add(new XElement("SOFTWARE", ScanSoftware(wmi), ScanMsStoreApps(wmi, read)));
        details.Add(new XElement("FIREWALLRULES", ScanFirewallRules(wmi)));
        details.Add(ScanDrivers(), ScanCertificates());

        string First(string section, string property) => read.TryGetValue(section, out var items) && items.FirstOrDefault()?.GetValueOrDefault(property) is { } value ? WmiValue(value) : null;
        var nic = read.GetValueOrDefault("NETWORK", []).Where(n => n.GetValueOrDefault("IPEnabled") is true && n.GetValueOrDefault("IPAddress") is string[])
            .SelectMany(n => ((string[])n["IPAddress"]).Where(ip => IPAddress.TryParse(ip, out var a) && a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork).Select(ip => (ip, mac: n.GetValueOrDefault("MACAddress") as string)))
            .OrderBy(n => n.ip.StartsWith("127.")).FirstOrDefault();
        var user = First("COMPSYSTEM", "UserName")?.Split('\\');
        var name = First("COMPSYSTEM", "Name");
        var domain = First("COMPSYSTEM", "Domain");
        var osCode = First("OS", "Version") + (First("OS", "ProductType") is "2" or "3" ? "S" : "");
        var root = new XElement("MILETRA",
            Tag(XmlTags.SystemInfo, $"{domain}\\{name}"), Tag(XmlTags.Name, name), Tag(XmlTags.Domain, domain),
            Tag(XmlTags.UserDomain, user?.Length == 2 ? user[0] : null), Tag(XmlTags.UserName, user?[^1]), Tag(XmlTags.IpAddress, nic.ip),
            Tag(XmlTags.OSCaption, osCode), new XElement("OScode", new XAttribute("value", osCode)), Tag(XmlTags.WindowsServicePack, First("OS", "ServicePackMajorVersion")),
            Tag(XmlTags.Description, First("OS", "Description")), Tag(XmlTags.PartOfDomain, First("COMPSYSTEM", "PartOfDomain")),
            Tag(XmlTags.OSVersion, First("OS", "Version")), Tag(XmlTags.OSBuildNumber, First("OS", "BuildNumber")), Tag(XmlTags.FirstMac, nic.mac),
            Tag(XmlTags.Model, First("COMPSYSTEM", "Model")), Tag(XmlTags.Manufacturer, First("COMPSYSTEM", "Manufacturer")),
            Tag(XmlTags.SerialNumber, First("COMPSYSPROD", "IdentifyingNumber")), Tag(XmlTags.AssetType, AssetTypes.Windows.ToString()),
            Tag(XmlTags.ScanVersion, _settings.ClientVersion.ToString()), Tag(XmlTags.Uptime, TryQuery(() => Query("Win32_PerfFormattedData_PerfOS_System").FirstOrDefault()?.GetValueOrDefault("SystemUpTime"))),
            details);
        Logger.Info($"Scanned {domain}\\{name}: {osCode}, {read.GetValueOrDefault("NETWORK")?.Count ?? 0} adapters, {details.Element("SOFTWARE")!.Elements().Count()} programs");
        return root.ToString(SaveOptions.DisableFormatting);
    }

    /// <summary>The sections of the Windows scan and the WMI class each is read from.</summary>
    private static readonly (string Section, string WmiClass)[] WindowsSections =
    [
        ("COMPSYSTEM", "Win32_ComputerSystem"), ("COMPSYSPROD", "Win32_ComputerSystemProduct"), ("OS", "Win32_OperatingSystem"), ("BIOS", "Win32_BIOS"),
        ("PROCESSOR", "Win32_Processor"), ("NETWORK", "Win32_NetworkAdapterConfiguration"), ("NETWORKADAPTER", "Win32_NetworkAdapter"),
    ];

    private static readonly TimeSpan WmiQueryTimeout = TimeSpan.FromMinutes(3);

    /// <summary>The programs of the machine's uninstall keys (64-bit, then 32-bit), through the registry provider.</summary>
    private static IEnumerable<XElement> ScanSoftware(ManagementScope wmi)
    {
        foreach (var (key, is32Bit) in new[] { (@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", "0"), (@"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall", "1") })
        foreach (string program in TryQuery(() => WmiUtils.GetRegistryKeysWithWmi(key, wmi, null, RegHive.HKEY_LOCAL_MACHINE, false)) ?? [])
        {
            string Value(string valueName, bool isString = true) => WmiUtils.GetRegistryValueWithWmi($@"{key}\{program}", valueName, wmi, null, RegHive.HKEY_LOCAL_MACHINE, isString);
            var softwareName = Value("DisplayName");
            if (string.IsNullOrWhiteSpace(softwareName)) continue;
            yield return new XElement("ITEM", new XElement("softwareName", new XAttribute("value", softwareName)),
                new XElement("softwarePublisher", new XAttribute("value", Value("Publisher") ?? "")), new XElement("softwareVersion", new XAttribute("value", Value("DisplayVersion") ?? "")),
                new XElement("InstallDate", new XAttribute("value", Value("InstallDate") ?? "")), new XElement("InstallLocation", new XAttribute("value", Value("InstallLocation") ?? "")),
                new XElement("msi", new XAttribute("value", Value("WindowsInstaller", false) == "1" ? "1" : "0")), new XElement("is32bit", new XAttribute("value", is32Bit)));
        }
    }

    /// <summary>The MS Store apps of the logged-on user (the user's SID from Win32_UserAccount), as programs marked MsStore.</summary>
    private IEnumerable<XElement> ScanMsStoreApps(ManagementScope wmi, Dictionary<string, List<WmiResultDictionary>> read)
    {
        var user = (read.GetValueOrDefault("COMPSYSTEM")?.FirstOrDefault()?.GetValueOrDefault("UserName") as string)?.Split('\\').Select(part => part.Replace("'", "\\'")).ToArray();
        var sid = user?.Length == 2 ? TryQuery(() => WmiUtils.GetForwardOnlyObjectCollection($"SELECT SID FROM Win32_UserAccount WHERE Domain = '{user[0]}' AND Name = '{user[1]}'",
            wmi, WmiQueryTimeout.TotalSeconds).FirstOrDefault()?.GetValueOrDefault("SID") as string) : null;
        var outcome = TryQuery(() => _msStoreScanningManager.ScanMsStoreApps(wmi, null, sid, Logger.Debug));
        return outcome?.Results.Select(app => new XElement("ITEM", new XElement("softwareName", new XAttribute("value", app.DisplayName)),
            new XElement("softwarePublisher", new XAttribute("value", app.PublisherId)), new XElement("softwareVersion", new XAttribute("value", app.Version)),
            new XElement("InstallLocation", new XAttribute("value", app.InstallLocation ?? "")), new XElement("MsStore", new XAttribute("value", "1")))) ?? [];
    }

    /// <summary>The firewall's rules (FirewallManager, the registry of this computer), each rule's columns as an item's values.</summary>
    private IEnumerable<XElement> ScanFirewallRules(ManagementScope wmi)
    {
        using var rules = new System.Data.DataTable();
        var asset = new ScanningAsset("", null);
        asset.WmiInfo.OmsWMI = wmi;
        if (TryQuery(() => { _firewallManager.GetFirewallRules(asset, rules); return rules; }) == null)
            return [];
        return rules.Rows.Cast<System.Data.DataRow>().Select(rule => new XElement("ITEM", rules.Columns.Cast<System.Data.DataColumn>().Where(c => rule[c] != DBNull.Value)
            .Select(c => new XElement(c.ColumnName, new XAttribute("value", WmiValue(rule[c])))))).ToList();
    }

    private static T TryQuery<T>(Func<T> query)
    {
        try { return query(); }
        catch (Exception ex) { Logger.Warn($"Not read: {ex.Message}"); return default; }
    }

    private static XElement Tag(XmlTags tag, object value) => value == null ? null : new XElement(tag.ToString(), new XAttribute("value", WmiValue(value)));

    /// <summary>A WMI value as the service's XML reader takes it: a flag 1/0, a list comma-joined (as the WMI scan stores it).</summary>
    private static string WmiValue(object value) => value switch
    {
        bool flag => flag ? "1" : "0",
        Array list => PrineMex.SimpleUtils.ConvertArray(list, ","),
        IFormattable number => number.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString(),
    };

    private void Update(HttpClient http)
    {
        using var response = Post(http, RequestAction.Update, null);
        if (response.StatusCode != HttpStatusCode.OK)
        {
            Logger.Info($"Update offered ({_scanConfig.Current.Version}), no installer for {_settings.OperatingSystemFamily}: {(int)response.StatusCode}");
            return;
        }
        var name = _settings.OperatingSystemFamily == OperatingSystemFamily.Windows ? PrineMex.Echo.EchoManager.WindowsClientName : $"LsAgent-{_settings.OperatingSystemFamily.ToString().ToLowerInvariant()}";
        _updateHelper.Install(response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult(), name, _fileSystem);
    }

    private HttpResponseMessage Post(HttpClient http, RequestAction action, byte[] scanFile)
    {
        using var form = new MultipartFormDataContent
        {
            { new StringContent(action.ToString()), RequestParam.Action.ToString() },
            { new StringContent(_scanConfig.AgentKey), RequestParam.Asset.ToString() },
            { new StringContent(_settings.ClientVersion.ToString()), RequestParam.ClientVersion.ToString() },
            { new StringContent(_settings.OperatingSystemFamily.ToString()), RequestParam.OperatingSystem.ToString() },
        };
        if (scanFile != null)
            form.Add(new ByteArrayContent(scanFile), RequestFile.ScanFile.ToString(), "scan.gzip");
        return http.PostAsync(_scanConfig.LsAgentUri, form).GetAwaiter().GetResult();
    }
}
