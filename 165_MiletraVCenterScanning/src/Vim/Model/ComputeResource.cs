/*
 * Compute resource entity holding its summary and host references; XmlInclude registers the
 * cluster subtype for xsi:type resolution.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[XmlInclude(typeof(ClusterComputeResource))]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class ComputeResource : ManagedEntity
{
    [XmlElement("summary")]
    public ComputeResourceSummary Summary { get; set; }

    /// <summary>
    /// Starts as an empty list and gains one item per host element, so it can be iterated without a
    /// null check.
    /// </summary>
    [XmlElement("host")]
    public List<ManagedObjectReference> Host { get; set; } = new();

    public ComputeResource(IVimClient client, ManagedObjectReference moRef) : base(client, moRef) { }
}
