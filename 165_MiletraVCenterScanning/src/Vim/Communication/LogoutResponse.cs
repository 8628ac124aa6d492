/*
 * Empty vim25 LogoutResponse type; no fields of the reply are read.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Communication;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType("LogoutResponse", Namespace = "urn:vim25")]
[Serializable]
public class LogoutResponse {
}
