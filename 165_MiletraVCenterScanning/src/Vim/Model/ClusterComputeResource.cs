/*
 * Cluster form of ComputeResource with no members of its own; its constructor passes the client
 * and object reference straight to the base.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class ClusterComputeResource : ComputeResource
{
    public ClusterComputeResource(IVimClient client, ManagedObjectReference moRef) : base(client, moRef)
    {
    }
}
