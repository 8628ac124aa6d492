/*
 * Body of a vim25 RetrieveServiceContent call, holding only the _this reference to the object
 * being asked.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Miletra.VCenterScanning.Vim.Model;

namespace Miletra.VCenterScanning.Vim.Communication;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType("RetrieveServiceContent", Namespace = "urn:vim25")]
[Serializable]
public class RetrieveServiceContentRequest {

    [XmlElement("_this")]
    public ManagedObjectReference This { get; set; }
}
