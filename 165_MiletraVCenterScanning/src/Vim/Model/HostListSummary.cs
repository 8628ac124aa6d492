/*
 * Summary of one host: its object reference, hardware and configuration summaries, and the
 * management server IP as a string. Nested objects stay null when their elements are absent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class HostListSummary
{
    [XmlElement("host")]
    public ManagedObjectReference Host { get; set; }

    [XmlElement("hardware")]
    public HostHardwareSummary Hardware { get; set; }

    [XmlElement("config")]
    public HostConfigSummary Config { get; set; }

    [XmlElement("managementServerIp")]
    public string ManagementServerIp { get; set; }
}
