/*
 * Body of a vim25 Logout call; it carries only the _this reference to the managed object being
 * addressed.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Miletra.VCenterScanning.Vim.Model;

namespace Miletra.VCenterScanning.Vim.Communication;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType("Logout", Namespace = "urn:vim25")]
[Serializable]
public class LogoutRequest {

    [XmlElement("_this")]
    public ManagedObjectReference This { get; set; }
}
