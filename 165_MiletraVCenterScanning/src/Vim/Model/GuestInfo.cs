/*
 * Guest operating system details: identity, tools state, host name, primary IP address,
 * per-adapter network data and IP stacks.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class GuestInfo
{
    [XmlElement("guestId")]
    public string GuestId { get; set; }

    [XmlElement("guestFullName")]
    public string GuestFullName { get; set; }

    /// <summary>
    /// Only ToolsStatus is parsed into an enum, and it is nullable; the other tools fields stay raw
    /// strings and are null when absent.
    /// </summary>
    [XmlElement("toolsStatus")]
    public VirtualMachineToolsStatus? ToolsStatus { get; set; }

    [XmlElement("toolsVersionStatus")]
    public string ToolsVersionStatus { get; set; }

    [XmlElement("toolsRunningStatus")]
    public string ToolsRunningStatus { get; set; }

    [XmlElement("toolsVersion")]
    public string ToolsVersion { get; set; }

    [XmlElement("hostName")]
    public string HostName { get; set; }

    [XmlElement("ipAddress")]
    public string IpAddress { get; set; }

    /// <summary>
    /// Net and IpStack start empty and receive one item per repeated net or ipStack element.
    /// </summary>
    [XmlElement("net")]
    public List<GuestNicInfo> Net { get; set; } = new();

    [XmlElement("ipStack")]
    public List<GuestStackInfo> IpStack { get; set; } = new();
}
