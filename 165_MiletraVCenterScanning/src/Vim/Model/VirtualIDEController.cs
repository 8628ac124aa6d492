/*
 * Gives the vim25 VirtualIDEController type its own controller class, with no added members.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType(Namespace = "urn:vim25")]
[Serializable]
public class VirtualIDEController : VirtualController {}
