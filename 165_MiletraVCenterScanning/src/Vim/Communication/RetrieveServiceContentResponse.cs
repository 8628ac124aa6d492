/*
 * Reads a RetrieveServiceContentResponse, mapping its single returnval element to a ServiceContent
 * object.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Miletra.VCenterScanning.Vim.Model;

namespace Miletra.VCenterScanning.Vim.Communication;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType("RetrieveServiceContentResponse", Namespace = "urn:vim25")]
[Serializable]
public class RetrieveServiceContentResponse {

    [XmlElement("returnval")]
    public ServiceContent Value { get; set; }
}
