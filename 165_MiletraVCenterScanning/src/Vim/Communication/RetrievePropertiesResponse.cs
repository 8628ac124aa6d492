/*
 * Reads a RetrievePropertiesResponse. Every returnval element becomes one ObjectContent, and a
 * reply with none leaves the list empty.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Miletra.VCenterScanning.Vim.Model;

namespace Miletra.VCenterScanning.Vim.Communication;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType(TypeName = "RetrievePropertiesResponse", Namespace = "urn:vim25")]
public class RetrievePropertiesResponse {
    [XmlElement("returnval")]
    public List<ObjectContent> ReturnVal { get; set; } = [];
}
