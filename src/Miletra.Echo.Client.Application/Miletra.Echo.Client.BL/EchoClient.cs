// The agent's loop. Each round scans this computer and hands the scan to the scanning server's /lsagent (the form EchoManager
// reads: Action, Asset = the agent key, ClientVersion, OperatingSystem, the gzip scan file ScanFile); the server answers the agent's
// configuration, whose next scan time sets the next round. When the agent's group updates its agents and the server offers a newer
// version, the installer is fetched (Update) and run only when its signature holds (UpdateHelper). A refused or failed round is
// tried again after RetryInterval.
// The scan: on Linux the Linux scan's sections (the commands the scanning server runs over SSH, run here) as the JSON the server
// reads for an agent of this version (ComputerScanResult fields + LinuxScanResult). The Windows scan (WMI, drivers, certificates,
// MS Store, firewall, sent as XML) and the Mac scan are not written: there the agent asks for its configuration only.
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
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
using PrineMex.Utilities.Zipping;

namespace Miletra.Echo.Client.BL;

public class EchoClient : IEchoClient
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
            var wait = next - DateTime.UtcNow;
            Logger.Info($"Next round at {next:u}");
            Thread.Sleep(wait < ShortestWait ? ShortestWait : wait);
        }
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
        var scan = _settings.OperatingSystemFamily == OperatingSystemFamily.Linux ? ZippingUtils.Compress(Encoding.UTF8.GetBytes(ScanLinux())) : null;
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
