/*
 * Describes a datastore: its capacity limits, access flags, the ids of its datacenter and cluster,
 * and its disks. Each scalar is nullable, so a value that was not read stays null rather than
 * zero.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miletra.VCenterScanning.Domain;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class Datastore
{
    /// <summary>
    /// This constructor has to be written out, because declaring the copy constructor removes the
    /// implicit parameterless one.
    /// </summary>
    public Datastore()
    {
    }

    /// <summary>
    /// Copies each scalar and builds a new VmwareDisk for each disk, so changing the copy's list or
    /// disks leaves the source unchanged.
    /// </summary>
    public Datastore(Datastore ds)
    {
        InternalKey = ds.InternalKey;
        DatacenterId = ds.DatacenterId;
        DatastoreClusterId = ds.DatastoreClusterId;
        // A null source list becomes an empty list, so Disks is never null after copying.
        Disks = ds.Disks?.Select(x => new VmwareDisk(x)).ToList() ?? new List<VmwareDisk>(0);
        Uncommitted = ds.Uncommitted;
        Accessible = ds.Accessible;
        MultipleHostAccess = ds.MultipleHostAccess;
        Type = ds.Type;
        MaintenanceMode = ds.MaintenanceMode;
        MaxPhysicalRdmFileSize = ds.MaxPhysicalRdmFileSize;
        MaxVirtualDiskCapacity = ds.MaxVirtualDiskCapacity;
        MaxVirtualRdmFileSize = ds.MaxVirtualRdmFileSize;
        MaxFileSize = ds.MaxFileSize;
        MaxMemoryFileSize = ds.MaxMemoryFileSize;
        Timestamp = ds.Timestamp;
    }

    public string? InternalKey { get; set; }

    public int? DatacenterId { get; set; }

    public int? DatastoreClusterId { get; set; }

    public List<VmwareDisk> Disks { get; set; } = new(0);

    public long? Uncommitted { get; set; }

    public bool? Accessible { get; set; }

    public bool? MultipleHostAccess { get; set; }

    public string? Type { get; set; }

    public string? MaintenanceMode { get; set; }

    public long? MaxPhysicalRdmFileSize { get; set; }

    public long? MaxVirtualRdmFileSize { get; set; }

    public long? MaxFileSize { get; set; }

    public long? MaxVirtualDiskCapacity { get; set; }

    public long? MaxMemoryFileSize { get; set; }

    public DateTime? Timestamp { get; set; }
}
