/*
 * Runtime state of a host: connection and power state enums, boot time and maximum virtual disk
 * capacity. All four are nullable, so missing elements read as null rather than a default enum or
 * zero.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class HostRuntimeInfo
{
    [XmlElement("connectionState")]
    public HostSystemConnectionState? ConnectionState { get; set; }

    [XmlElement("powerState")]
    public HostSystemPowerState? PowerState { get; set; }

    [XmlElement("bootTime")]
    public DateTime? BootTime { get; set; }

    [XmlElement("hostMaxVirtualDiskCapacity")]
    public long? HostMaxVirtualDiskCapacity { get; set; }
}
