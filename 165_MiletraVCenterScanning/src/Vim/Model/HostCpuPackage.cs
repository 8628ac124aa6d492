/*
 * One CPU package of a host, carrying only the text of its description element.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class HostCpuPackage
{
    [XmlElement("description")]
    public string Description { get; set; }
}
