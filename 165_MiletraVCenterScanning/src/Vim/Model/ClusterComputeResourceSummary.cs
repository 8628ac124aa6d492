/*
 * Cluster variant of ComputeResourceSummary with no extra members, deserialized when an xsi:type
 * of that name is registered on the base.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class ClusterComputeResourceSummary : ComputeResourceSummary
{
}
