/*
 * Ethernet card subtype for the vim25 VirtualE1000e type, registered through VirtualEthernetCard's
 * XmlInclude list.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType(Namespace = "urn:vim25")]
[Serializable]
public class VirtualE1000e : VirtualEthernetCard {}
