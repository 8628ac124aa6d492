/*
 * Adds no members to VirtualDevice; its XmlInclude list names nine controller subclasses that the
 * serializer accepts or writes, tagged with xsi:type, wherever a VirtualController is declared.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [XmlInclude(typeof(VirtualIDEController))]
    [XmlInclude(typeof(VirtualPS2Controller))]
    [XmlInclude(typeof(VirtualPCIController))]
    [XmlInclude(typeof(VirtualSATAController))]
    [XmlInclude(typeof(VirtualSCSIController))]
    [XmlInclude(typeof(VirtualSIOController))]
    [XmlInclude(typeof(VirtualUSBController))]
    [XmlInclude(typeof(VirtualUSBXHCIController))]
    [XmlInclude(typeof(ParaVirtualSCSIController))]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class VirtualController : VirtualDevice
    {
    }
}
