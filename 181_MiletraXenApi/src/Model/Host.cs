using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

/// <summary>
/// Represents one host record, not a host connection.
/// </summary>
public sealed class Host : XenObject
{
    /// <summary>
    /// Gets or sets the host UUID.
    /// </summary>
    public string? Uuid { get; set; }

    /// <summary>
    /// Gets or sets the hostname.
    /// </summary>
    public string? Hostname { get; set; }

    /// <summary>
    /// Gets or sets the name of the host.
    /// </summary>
    public string? NameLabel { get; set; }

    /// <summary>
    /// Gets or sets the description of the host.
    /// </summary>
    public string? NameDescription { get; set; }

    /// <summary>
    /// Gets or sets the IP address of the management interface.
    /// </summary>
    public string? Address { get; set; }

    /// <summary>
    /// Gets or sets the XenServer edition. Example: premium.
    /// </summary>
    public string? Edition { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the host is enabled.
    /// </summary>
    public bool Enabled { get; set; }

    /// <summary>
    /// Gets or sets the major version of the API.
    /// </summary>
    [JsonPropertyName("API_version_major")]
    public long APIVersionMajor { get; set; }

    /// <summary>
    /// Gets or sets the minor version of the API.
    /// </summary>
    [JsonPropertyName("API_version_minor")]
    public long APIVersionMinor { get; set; }

    /// <summary>
    /// Gets or sets the vendor of the API. Example: Citrix.
    /// </summary>
    [JsonPropertyName("API_version_vendor")]
    public string? APIVersionVendor { get; set; }

    /// <summary>
    /// Gets or sets the name of the external authentication service in use.
    /// </summary>
    public string? ExternalAuthServiceName { get; set; }

    /// <summary>
    /// Gets or sets the type of the external authentication service.
    /// Example: AD.
    /// </summary>
    public string? ExternalAuthType { get; set; }

    /// <summary>
    /// Gets or sets the host memory overhead.
    /// </summary>
    public long MemoryOverhead { get; set; }

    /// <summary>
    /// Gets or sets the power on mode of the host.
    /// Example: iLO.
    /// </summary>
    public string? PowerOnMode { get; set; }

    /// <summary>
    /// Gets or sets the scheduler policy currently in force on the host.
    /// Example: credit.
    /// </summary>
    public string? SchedPolicy { get; set; }

    /// <summary>
    /// Gets or sets the host's display setting.
    /// </summary>
    public HostDisplay? Display { get; set; }

    /// <summary>
    /// Gets or sets the set of tags associated with this host.
    /// </summary>
    public string?[]? Tags { get; set; }

    /// <summary>
    /// Gets or sets the SR to hold suspend images.
    /// </summary>
    public XenRef<SR>? SuspendImageSr { get; set; }

    /// <summary>
    /// Gets or sets the SR to hold crash dumps.
    /// </summary>
    public XenRef<SR>? CrashDumpSr { get; set; }

    /// <summary>
    /// Gets or sets the SR to hold local cache.
    /// </summary>
    public XenRef<SR>? LocalCacheSr { get; set; }

    /// <summary>
    /// Gets or sets references to the host's physical network interfaces (PIFs).
    /// </summary>
    [JsonPropertyName("PIFs")]
    public List<XenRef<Pif>>? PIFs { get; set; }

    /// <summary>
    /// Gets or sets references to the host CPUs.
    /// </summary>
    [JsonPropertyName("host_CPUs")]
    public List<XenRef<HostCpu>>? HostCPUs { get; set; }

    /// <summary>
    /// Gets or sets references to the host crash dumps.
    /// </summary>
    public List<XenRef<HostCrashDump>>? Crashdumps { get; set; }

    /// <summary>
    /// Gets or sets references to the host's PCIs.
    /// </summary>
    [JsonPropertyName("PCIs")]
    public List<XenRef<Pci>>? PCIs { get; set; }

    /// <summary>
    /// Gets or sets references to the host metrics.
    /// </summary>
    public XenRef<HostMetrics>? Metrics { get; set; }

    /// <summary>
    /// Gets or sets references to the patches applied on the host.
    /// </summary>
    public List<XenRef<HostPatch>>? Patches { get; set; }

    /// <summary>
    /// Gets or sets the host's BIOS strings.
    /// </summary>
    public Dictionary<string, string>? BiosStrings { get; set; }

    /// <summary>
    /// Gets or sets the host's chipset info.
    /// </summary>
    public Dictionary<string, string>? ChipsetInfo { get; set; }

    /// <summary>
    /// Gets or sets the host's CPU info.
    /// </summary>
    public Dictionary<string, string>? CpuInfo { get; set; }

    /// <summary>
    /// Gets or sets the host's license parameters.
    /// </summary>
    public Dictionary<string, string>? LicenseParams { get; set; }

    /// <summary>
    /// Gets or sets the host's license server configuration.
    /// </summary>
    public Dictionary<string, string>? LicenseServer { get; set; }

    /// <summary>
    /// Gets or sets the other important config data.
    /// </summary>
    public Dictionary<string, string>? OtherConfig { get; set; }

    /// <summary>
    /// Gets or sets the version strings of the host's software.
    /// </summary>
    public Dictionary<string, string>? SoftwareVersion { get; set; }

    /// <summary>
    /// Gets or sets a value indicating the capabilities of the host.
    /// </summary>
    public string?[]? Capabilities { get; set; }

    /// <summary>
    /// Gets or sets a value that details the bootloaders supported on the host.
    /// </summary>
    public string?[]? SupportedBootloaders { get; set; }

    /// <summary>
    /// Gets or sets the virtual hardware platform versions the host supports.
    /// </summary>
    public long[]? VirtualHardwarePlatformVersions { get; set; }
}
