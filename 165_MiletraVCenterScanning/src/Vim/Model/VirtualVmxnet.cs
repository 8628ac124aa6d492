/*
 * Ethernet card subtype whose XmlInclude registers VirtualVmxnet2 and VirtualVmxnet3, so either
 * xsi:type deserializes into its own subclass.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType(Namespace = "urn:vim25")]
[XmlInclude(typeof(VirtualVmxnet2))]
[XmlInclude(typeof(VirtualVmxnet3))]
[Serializable]
public class VirtualVmxnet : VirtualEthernetCard {}
