/*
 * Reads a vim25 LoginResponse, mapping its returnval element to the UserSession the server
 * returns.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Miletra.VCenterScanning.Vim.Model;

namespace Miletra.VCenterScanning.Vim.Communication;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType("LoginResponse", Namespace = "urn:vim25")]
[Serializable]
public class LoginResponse {

    [XmlElement("returnval")]
    public UserSession Value { get; set; }
}
