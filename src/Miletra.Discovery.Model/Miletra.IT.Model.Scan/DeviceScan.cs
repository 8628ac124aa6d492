// Missing product code (Miletra.IT.Model.Scan.DeviceScan, sensor side), written from its callers in 224:
// the result of scanning one device, its sections stored as protobuf bytes per (scanner type, section).
using System.Net;
using System.Text.Json.Serialization;
using Google.Protobuf;
using Miletra.Discovery.Model.Scan;

namespace Miletra.IT.Model.Scan;

public class DeviceScanMetadata
{
    public DateTime StartTime { get; set; }
    public TimeSpan Duration { get; set; }
    public bool IsSuccess { get; set; }
    public List<ScanCredentialSource> UsedScanCredentials { get; set; } = [];
}

/// <summary>What a scan learned about the device as a whole; each setter keeps the old value for an empty one.</summary>
public class DeviceSummary
{
    public string Name { get; set; }
    public string OsName { get; set; }
    public string OsVersion { get; set; }
    public string Mac { get; set; }
    public string Manufacturer { get; set; }
    public string Model { get; set; }
    public string SerialNumber { get; set; }
    public string SystemSku { get; set; }

    private DeviceSummary Set(string value, Action<string> set)
    {
        if (!string.IsNullOrWhiteSpace(value))
            set(value);
        return this;
    }

    public DeviceSummary SetNameIfNotEmpty(string value) => Set(value, v => Name = v);
    public DeviceSummary SetOsNameIfNotEmpty(string value) => Set(value, v => OsName = v);
    public DeviceSummary SetOsVersionIfNotEmpty(string value) => Set(value, v => OsVersion = v);
    public DeviceSummary SetMacIfNotEmpty(string value) => Set(value, v => Mac = v);
    public DeviceSummary SetManufacturerIfNotEmpty(string value) => Set(value, v => Manufacturer = v);
    public DeviceSummary SetModelIfNotEmpty(string value) => Set(value, v => Model = v);
    public DeviceSummary SetSerialNumberIfNotEmpty(string value) => Set(value, v => SerialNumber = v);
    public DeviceSummary SetSystemSkuIfNotEmpty(string value) => Set(value, v => SystemSku = v);
}

public class DeviceScan
{
    private readonly Dictionary<(ScannerType, ScannableSection), ScanSectionInfo> _sections = [];

    [JsonIgnore]
    public IPAddress IpAddress { get; set; }
    public string Ip => IpAddress?.ToString();
    public Guid SensorId { get; set; }
    public bool IsLocalScan { get; set; }
    public bool IsLsAgentScan { get; set; }
    public DeviceScanMetadata ScanMetadata { get; set; } = new();
    public DeviceSummary DeviceSummary { get; set; } = new();

    [JsonIgnore]
    public IReadOnlyCollection<ScanSectionInfo> Sections => _sections.Values;

    public ScanSectionInfo GetOrAddSection(ScannerType scannerType, ScannableSection section)
    {
        if (!_sections.TryGetValue((scannerType, section), out var info))
            _sections[(scannerType, section)] = info = new ScanSectionInfo(scannerType, section);
        return info;
    }

    public T GetSectionData<T>(ScannerType scannerType, ScannableSection section) where T : class, IMessage<T>, new() =>
        _sections.TryGetValue((scannerType, section), out var info) ? info.Data.GetMessage<T>() : null;

    /// <summary>The message of a section holding one record.</summary>
    public T GetSingle<T>(ScannerType scannerType, ScannableSection section) where T : class, IMessage<T>, new() =>
        GetSectionData<T>(scannerType, section);

    public void SetSectionData(IMessage message, ScannerType scannerType, ScannableSection section)
    {
        var info = GetOrAddSection(scannerType, section);
        info.Data.SetBytes(message);
        info.Metadata.IsSuccess = message is not null;
    }

    public void SetSectionData(ScannerType scannerType, ScannableSection section, IMessage message) =>
        SetSectionData(message, scannerType, section);

    /// <summary>True when every section of <paramref name="mandatorySections"/> was scanned successfully.</summary>
    protected bool IsScanSuccessful(HashSet<ScannableSection> mandatorySections) =>
        mandatorySections.All(s => _sections.Values.Any(i => i.Section == s && i.Metadata.IsSuccess));

    public virtual bool IsScanSuccess() => _sections.Values.Any(i => i.Metadata.IsSuccess);
}
