/*
 * Body of a vim25 Login call. The _this reference names the managed object being addressed,
 * followed by user name, password and locale elements in declaration order.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Miletra.VCenterScanning.Vim.Model;

namespace Miletra.VCenterScanning.Vim.Communication;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType("Login", Namespace = "urn:vim25")]
[Serializable]
public class LoginRequest {

    [XmlElement("_this")]
    public ManagedObjectReference This { get; set; }

    [XmlElement("userName")]
    public string UserName { get; set; }

    [XmlElement("password")]
    public string Password { get; set; }

    [XmlElement("locale")]
    public string Locale { get; set; }
}
