/*
 * Body of a vim25 RetrieveProperties call. Each PropertyFilterSpec becomes its own specSet element
 * with no wrapper, and the list starts empty.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Miletra.VCenterScanning.Vim.Model;

namespace Miletra.VCenterScanning.Vim.Communication;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType("RetrieveProperties", Namespace = "urn:vim25")]
[Serializable]
public class RetrievePropertiesRequest {

    [XmlElement("_this")]
    public ManagedObjectReference This { get; set; }

    [XmlElement("specSet")]
    public List<PropertyFilterSpec> SpecSet { get; set; } = [];
}
