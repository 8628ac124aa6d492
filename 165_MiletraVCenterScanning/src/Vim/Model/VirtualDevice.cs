/*
 * Base for virtual devices, holding a key plus label and summary info. Its XmlInclude list of
 * sixteen subclasses lets the serializer read or write an xsi:type-tagged device wherever a
 * VirtualDevice is declared, so adding a device class means checking this list.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [XmlInclude(typeof(VirtualController))]
    [XmlInclude(typeof(VirtualCdrom))]
    [XmlInclude(typeof(VirtualDisk))]
    [XmlInclude(typeof(VirtualFloppy))]
    [XmlInclude(typeof(VirtualEthernetCard))]
    [XmlInclude(typeof(VirtualKeyboard))]
    [XmlInclude(typeof(VirtualMachineVideoCard))]
    [XmlInclude(typeof(VirtualMachineVMCIDevice))]
    [XmlInclude(typeof(VirtualMachineVMIROM))]
    [XmlInclude(typeof(VirtualParallelPort))]
    [XmlInclude(typeof(VirtualPCIPassthrough))]
    [XmlInclude(typeof(VirtualPointingDevice))]
    [XmlInclude(typeof(VirtualSCSIPassthrough))]
    [XmlInclude(typeof(VirtualSerialPort))]
    [XmlInclude(typeof(VirtualSoundCard))]
    [XmlInclude(typeof(VirtualUSB))]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class VirtualDevice
    {
        [XmlElement("key")]
        public string Key { get; set; }
        
        /// <summary>
        /// Has no XmlElement attribute, so the serializer names this element after the property
        /// itself.
        /// </summary>
        public VirtualDeviceInfo DeviceInfo { get; set; }
    }
}
