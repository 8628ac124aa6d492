/*
 * Body of a vim25 QueryOptions call: the _this reference to the target object plus a name element
 * for the option being queried.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Miletra.VCenterScanning.Vim.Model;

namespace Miletra.VCenterScanning.Vim.Communication;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType("QueryOptions", Namespace = "urn:vim25")]
[Serializable]
public class QueryOptionsRequest {

    [XmlElement("_this")]
    public ManagedObjectReference This { get; set; }

    [XmlElement("name")]
    public string Name {get;set;} 
}
