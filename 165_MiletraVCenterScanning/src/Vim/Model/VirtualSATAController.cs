/*
 * SATA controller type. Its XmlInclude lets an xsi:type of VirtualAHCIController deserialize into
 * that subclass.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType(Namespace = "urn:vim25")]
[XmlInclude(typeof(VirtualAHCIController))]
[Serializable]
public class VirtualSATAController : VirtualController {}
