/*
 * Describes a datastore cluster: its member datastores, its name and key, its capacity and free
 * space, its DRS rules, its per-VM overrides and its storage DRS settings.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miletra.VCenterScanning.Domain;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class DatastoreCluster
{
    public List<Datastore> Datastores { get; set; } = new(0);

    public string? InternalKey { get; set; }

    public string? Name { get; set; }

    /// <summary>
    /// Capacity and FreeSpace are non-nullable, so 0 can mean either "empty" or "never set".
    /// </summary>
    public long Capacity { get; set; }

    public long FreeSpace { get; set; }

    public List<DatastoreClusterDrsPodConfigRule> DatastoreClusterDrsPodConfigRules { get; set; } = new(0);

    public List<DatastoreClusterDrsVmOverride> DatastoreClusterDrsVmOverrides { get; set; } = new(0);

    public DatastoreClusterStorageDrs? DatastoreClusterStorageDrs { get; set; }
}
