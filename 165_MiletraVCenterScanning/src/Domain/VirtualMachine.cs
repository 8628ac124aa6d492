/*
 * Describes a virtual machine: its identity, host key, guest OS and network details, CPU, memory
 * and disk counts, tools status, guest network devices, snapshots and MAC-address assets.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miletra.VCenterScanning.Domain;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class VirtualMachine
{
    public string? InternalKey { get; set; }

    public string? EsxiKey { get; set; }

    public DateTime? BootTime { get; set; }

    public string? GuestId { get; set; }

    public string? GuestFullName { get; set; }

    public string? HostName { get; set; }

    public string? DomainName { get; set; }

    public string? Fqdn { get; set; }

    public string? Version { get; set; }

    public string? Ipv4Address { get; set; }

    public string? ConfigName { get; set; }

    /// <summary>
    /// MemorySizeMb is a decimal, so it can hold fractional megabytes.
    /// </summary>
    public decimal? MemorySizeMb { get; set; }

    public int? NumCpu { get; set; }

    public int? NumEthernetCards { get; set; }

    public int? NumVirtualDisks { get; set; }

    public string? Uuid { get; set; }

    public string? InstanceUuid { get; set; }

    public long? UnsharedStorage { get; set; }

    /// <summary>
    /// IsRunning is a nullable string, not a bool.
    /// </summary>
    public string? IsRunning { get; set; }

    public string? ToolsVersion { get; set; }

    public string? ToolsStatus { get; set; }

    public string? ToolsVersionStatus { get; set; }

    public string? ToolsRunningStatus { get; set; }

    public string? MacAddress { get; set; }

    /// <summary>
    /// IsVmWareGuest is non-nullable, so it reads false until it is set.
    /// </summary>
    public bool IsVmWareGuest { get; set; }

    /// <summary>
    /// The three lists start empty and are never null unless a caller assigns null.
    /// </summary>
    public List<VmwareGuestNetwork> NetworkDevices { get; set; } = new(0);

    public List<Snapshot> Snapshots { get; set; } = new(0);

    public List<AssetMacAddress> AssetMacAddresses { get; set; } = new(0);
}
