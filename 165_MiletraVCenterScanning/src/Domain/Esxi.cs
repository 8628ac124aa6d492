/*
 * Describes an ESXi host: its identity, network settings, power and connection state, hardware and
 * CPU counts, and product information. It also holds the virtual machines, network devices and
 * datastores found on it. Every scalar is nullable, so a property that was not read stays null.
 * The three lists start empty, so callers can add to them without a null check.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miletra.VCenterScanning.Domain;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class Esxi
{
    /// <summary>The asset the scanning service stores this host under (set before the save).</summary>
    public int? AssetId { get; set; }

    public string? Hostname { get; set; }

    public string? Version { get; set; }

    public int? DatacenterId { get; set; }

    public string? InternalKey { get; set; }

    public string? ParentFolder { get; set; }

    /// <summary>
    /// This is the same product-information type that VCenter uses.
    /// </summary>
    public VmwareProductInfo? ProductInfo { get; set; }

    public bool? AdminDisabled { get; set; }

    /// <summary>
    /// DNS addresses are kept as one string, not as a list.
    /// </summary>
    public string? DnsAddresses { get; set; }

    public string? DefaultGateway { get; set; }

    public string? DomainName { get; set; }

    public bool? Dhcp { get; set; }

    public string? ConnectionState { get; set; }

    public string? PowerState { get; set; }

    /// <summary>
    /// BootTime and UpTime are separate nullable values, and neither is derived from the other
    /// here.
    /// </summary>
    public DateTime? BootTime { get; set; }

    public long? UpTime { get; set; }

    public long? HostMaxVirtualDiskCapacity { get; set; }

    public string? IpAddress { get; set; }

    public int? Port { get; set; }

    public string? SslThumbprint { get; set; }

    public string? ManagementServerIp { get; set; }

    public string? Vendor { get; set; }

    public string? Model { get; set; }

    public string? Uuid { get; set; }

    public long? MemorySize { get; set; }

    public string? CpuModel { get; set; }

    public int? CpuMhz { get; set; }

    public int? NumCpuPackages { get; set; }

    /// <summary>
    /// The package descriptions are kept as one string, while the counts around it are separate
    /// integers.
    /// </summary>
    public string? CpuPackagesDescriptions { get; set; }

    public int? NumCpuCores { get; set; }

    public int? NumCpuThreads { get; set; }

    public int? NumNics { get; set; }

    public int? NumHbas { get; set; }

    public string? BiosVersion { get; set; }

    public DateTime? BiosDate { get; set; }

    public string? Serial { get; set; }

    /// <summary>
    /// HTActive and HTAvailable are both nullable, so "unknown" is kept apart from false.
    /// </summary>
    public bool? HTActive { get; set; }
    public bool? HTAvailable { get; set; }

    public int? NumCpu { get; set; }

    public int? NumCoresPerSocket { get; set; }

    public string? MacAddress { get; set; }

    public string? FullHostName { get; set; }

    public List<VirtualMachine> VirtualMachines { get; set; } = new(0);

    public List<VmwareNetwork> NetworkDevices { get; set; } = new(0);

    /// <summary>
    /// Datastore has a copy constructor, so each host can hold its own Datastore instances,
    /// separate from the datacenter's list.
    /// </summary>
    public List<Datastore> Datastores { get; set; } = new(0);
}
