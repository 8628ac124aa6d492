using Miletra.EF.Toolkit;
using Miletra.PassiveScanning.Domain;
using Miletra.Protocols.PortScanner;
using Miletra.Protocols.PortScanner.Model;
using Miletra.Protocols.PortScanner.Services;
using Miletra.Protocols.Smb;
using PrineMex.BL;
using PrineMex.Domain.Scanning;
using PrineMex.IBL.Recognition;
using PrineMex.Logging;
using Newtonsoft.Json;
using System.Net;

/// <summary>
/// NetBIOS/SMB recognition: runs the NetBIOS and SMB requests against the asset's IP, enriches the
/// asset's hostname/domain/OS and MAC address, and persists the raw SMB identifiers as passive
/// <c>Smb</c> fingerprints.
/// </summary>
internal sealed partial class NetBiosSmbScanner : INetBiosScanner
{
    private readonly INetBiosAndSmbClient _client;
    private readonly IPortScannerFactory _portScannerFactory;
    private readonly IRecognitionManager _recognitionManager;

    public NetBiosSmbScanner(INetBiosAndSmbClient client, IPortScannerFactory portScannerFactory, IRecognitionManager recognitionManager)
    {
        _client = client;
        _portScannerFactory = portScannerFactory;
        _recognitionManager = recognitionManager;
    }

    /// <summary>
    /// Runs the NetBIOS/SMB scan on the asset's IP, records whether ports 139 and 445 are open and
    /// applies the findings to the asset. Returns the (possibly changed) AD base flag, unchanged when
    /// the scan produced no data.
    /// </summary>
    public bool Execute(IScanningAsset waf, IScanConfig settings, bool shouldBeADbase, out NetBiosAndSmbScanData scanData)
    {
        scanData = null;

        if (!IPAddress.TryParse(waf.IpAddress, out var targetIp))
            return shouldBeADbase;

        // Seconds are clamped to at least 1, so a zero or negative ping timeout still gives a 1000
        // ms connect timeout; 3 seconds gives 3000 ms.
        var timeoutMs = Math.Max(1, waf.PingTimeoutSeconds) * 1000;
        var settingsPortScanner = new PortScannerSettings(connectTimeoutMs: timeoutMs, connectRetries: 1, maxConcurrentJobs: 8, portScanTimeoutMs: 10);
        var portScanner = _portScannerFactory.Create(targetIp, PortScannerProtocol.Tcp, settingsPortScanner);

        var smbSettings = new NetBiosAndSmbSettings(2000, 10, timeoutMs, 3000, timeoutMs, 135, 137, 139, 445, null, null);

        try
        {
            // Blocks on the async client because this entry point is synchronous; any exception is
            // logged and leaves scanData null.
            scanData = _client.Execute(targetIp, portScanner, smbSettings).GetAwaiter().GetResult();
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.NetBIOSAndSmb, LogLevel.Error, waf,
                $"NetBIOS/SMB scan failed: {ex}");
        }

        // Runs even when the scan threw or returned nothing, so the port 139/445 flags are always
        // refreshed from whatever the port scanner found.
        CaptureAvailabilityFacts(waf, portScanner);

        if (scanData == null)
            return shouldBeADbase;

        return ApplyScanData(scanData, waf, settings, shouldBeADbase);
    }

    /// <summary>
    /// Persists the raw SMB identifiers (native OS / native LanMan) as a passive fingerprint.
    /// No-op when nothing was captured.
    /// </summary>
    public void SaveNetBiosData(IScanningAsset waf, NetBiosAndSmbScanData scanData, IDbContext dbContext)
    {
        if (scanData == null)
            return;

        var smbData = new SmbData
        {
            NativeOs = scanData.SmbNativeOs,
            NativeLM = scanData.Smb1NativeLM
        };

        // Nothing is persisted when both identifiers are blank, so an empty fingerprint never
        // replaces stored device data.
        if (string.IsNullOrWhiteSpace(smbData.NativeOs) && string.IsNullOrWhiteSpace(smbData.NativeLM))
            return;

        _recognitionManager.UpdateDeviceData(waf, CaptureProtocol.Smb, JsonConvert.SerializeObject(smbData), dbContext);
    }

    /// <summary>Records whether ports 139 and 445 are open.</summary>
    private static void CaptureAvailabilityFacts(IScanningAsset waf, IPortScanner portScanner)
    {
        var portStates = portScanner.GetFoundPortStates();
        waf.Port139Open = CheckOpenTcpPort(waf, portStates, 139);
        waf.Port445Open = CheckOpenTcpPort(waf, portStates, 445);
    }

    private static bool CheckOpenTcpPort(IScanningAsset waf, IReadOnlyDictionary<ushort, PortStates> portStates, ushort port)
    {
        // A state found by this scan is recorded on the asset's own port scanner; otherwise the
        // result falls back to that scanner's earlier check, and false when it has none.
        if (portStates.TryGetValue(port, out var portState))
        {
            var open = portState.IsOpen();
            waf.PortScanner?.RecordCheckedPortTcp(port, open);

            return open;
        }

        return waf.PortScanner?.CheckOpenPortTcp(port) == true;
    }

    /// <summary>
    /// Applies the scan findings to the asset. Returns the AD base flag, as changed by the OS
    /// recognition and raised when the asset's domain is 'mshome'.
    /// </summary>
    internal static bool ApplyScanData(NetBiosAndSmbScanData scanData, IScanningAsset waf, IScanConfig settings,
        bool shouldBeADbase)
    {
        var workstationName = SanitizeName(scanData.WorkstationComputerName);
        // Host name preference order is workstation name, then NetBIOS name, then SMB1 host name;
        // the first that passes sanitising wins.
        var hostName = workstationName
            ?? SanitizeName(scanData.NetBiosComputerName)
            ?? SanitizeName(scanData.Smb1HostName);
        // Only the NetBIOS domain name is checked for dots, so a dotted DNS-style value from that
        // source is skipped in favour of the SMB1 domain.
        var domainName = SanitizeName(scanData.WorkstationDomain, isName: false)
            ?? SanitizeName(scanData.NetBiosDomainName, isName: true)
            ?? SanitizeName(scanData.Smb1DomainName, isName: false);

        if (hostName != null)
        {
            waf.AssetName = hostName;
            waf.NetbiosName = hostName;
        }

        if (domainName != null)
        {
            waf.Domain = domainName;
            waf.NetbiosDomain = domainName;
        }

        // OS recognition only runs when the workstation query gave a valid name, since the version
        // comes from that same query.
        if (workstationName != null)
        {
            shouldBeADbase = ApplyOsRecognition(scanData, waf, settings, shouldBeADbase);
        }

        // Membership of the 'mshome' workgroup is treated as an AD base signal.
        if (string.Equals(waf.Domain, "mshome", StringComparison.OrdinalIgnoreCase))
        {
            shouldBeADbase = true;
        }

        ApplyMacAddress(scanData, waf, settings);

        return shouldBeADbase;
    }

    /// <summary>Applies the captured OS version: a pre-Windows 2000 version clears the AD base flag and
    /// uses the asset name as hostname; otherwise the hostname is Domain\Name. The asset key is
    /// Domain\Name\SiteId.</summary>
    private static bool ApplyOsRecognition(NetBiosAndSmbScanData scanData, IScanningAsset waf, IScanConfig settings,
        bool shouldBeADbase)
    {
        var (major, minor) = ParseOsVersion(scanData.WorkstationOsVersion);

        waf.VersionMajor = major.ToString(System.Globalization.CultureInfo.InvariantCulture);
        waf.VersionMinor = minor.ToString(System.Globalization.CultureInfo.InvariantCulture);

        // Major 0 means the version was missing or unparsable, so it is excluded from the pre-2000
        // branch; "4.0" takes it, "10.0" and "5.1" do not.
        if (major < 5 && major != 0)
        {
            // Pre-2K OS (NT 4.0 etc.): not an AD base.
            shouldBeADbase = false;

            if (string.IsNullOrWhiteSpace(waf.Description))
            {
                waf.Description =
                    $"{waf.NetbiosDomain}\\{waf.NetbiosName} {waf.VersionMajor}.{waf.VersionMinor}";
            }

            // The pre-2000 branch uses the asset name, which may differ from the NetBIOS name when
            // no host name was found in this scan.
            waf.Hostname = waf.AssetName;
        }
        else
        {
            waf.Hostname = $"{waf.NetbiosDomain}\\{waf.NetbiosName}";
        }

        // Built from NetbiosDomain and NetbiosName, which may still hold values from before this
        // scan when the domain name was not found.
        waf.AssetUnique = $"{waf.NetbiosDomain}\\{waf.NetbiosName}\\{settings.SiteId}";

        return shouldBeADbase;
    }

    /// <summary>Adds the NetBIOS MAC address when the asset has none yet and derives the manufacturer
    /// from it when none is set.</summary>
    private static void ApplyMacAddress(NetBiosAndSmbScanData scanData, IScanningAsset waf, IScanConfig settings)
    {
        if (string.IsNullOrWhiteSpace(scanData.NetBiosMacAddress))
            return;

        // An existing first MAC address always wins; the NetBIOS one is only added to an empty
        // list.
        if (!string.IsNullOrWhiteSpace(waf.MacAddresses.GetFirst()))
            return;

        waf.MacAddresses.AddLast(scanData.NetBiosMacAddress);

        var firstMacAddress = waf.MacAddresses.GetFirst();

        if (string.IsNullOrWhiteSpace(firstMacAddress))
            return;

        // A manufacturer already set is kept, so the MAC lookup never overrides it.
        if (!string.IsNullOrEmpty(waf.Manufacturer))
            return;

        waf.Manufacturer = DeviceScanHelpers.SelectManufacturerNameHelper(firstMacAddress, settings);
    }

    /// <summary>
    /// Computer names are constrained to non-empty, control-character-free values without a
    /// backslash and of at most 64 characters; anything else is dropped.
    /// </summary>
    private static string SanitizeName(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return null;

        // Control characters and backslashes are rejected because the names are later joined with
        // backslashes into Domain\Name keys.
        if (value.Any(char.IsControl))
            return null;

        if (value.Contains('\\') || value.Length > 64)
            return null;

        return value;
    }

    /// <summary>
    /// Domain/workgroup names follow the same rules as computer names; when <paramref name="isName"/>
    /// is set, names containing a dot are dropped as well.
    /// </summary>
    private static string SanitizeName(string value, bool isName)
    {
        if (string.IsNullOrWhiteSpace(value))
            return null;

        if (value.Any(char.IsControl))
            return null;

        if (value.Contains('\\') || value.Length > 64)
            return null;

        if (isName && value.Contains('.'))
            return null;

        return value;
    }

    /// <summary>Parses a dotted (decimal) version number, such as <c>10.0</c>, into its major and minor components.</summary>
    private static (int Major, int Minor) ParseOsVersion(string osVersion)
    {
        if (string.IsNullOrWhiteSpace(osVersion))
            return (0, 0);

        var parts = osVersion.Split('.');

        // Missing or non-numeric parts become 0; "6.1.7601" gives (6, 1), "10" gives (10, 0) and
        // "x.3" gives (0, 3).
        var major = parts.Length > 0 && int.TryParse(parts[0],
            System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out var parsedMajor)
            ? parsedMajor
            : 0;

        var minor = parts.Length > 1 && int.TryParse(parts[1],
            System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out var parsedMinor)
            ? parsedMinor
            : 0;

        return (major, minor);
    }
}
