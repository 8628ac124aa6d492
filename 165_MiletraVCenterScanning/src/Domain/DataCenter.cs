/*
 * Models one datacenter with its name, key and lists of datastores, datastore clusters, hosts and
 * host clusters. InternalKey and Name start null until set, and the lists start empty.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miletra.VCenterScanning.Domain;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class DataCenter
{
    public string InternalKey { get; set; } = null!;

    public string Name { get; set; } = null!;

    public List<Datastore> Datastores { get; set; } = new(0);

    public List<DatastoreCluster> DatastoreClusters { get; set; } = new(0);

    public List<Esxi> Hosts { get; set; } = new(0);

    public List<EsxiCluster> HostClusters { get; set; } = new(0);
}
