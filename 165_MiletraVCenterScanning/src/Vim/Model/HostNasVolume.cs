/*
 * NAS volume subtype of HostFileSystemVolume, adding the remote host, its alternative names,
 * remote path, security type, user name and protocol-endpoint flag.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class HostNasVolume : HostFileSystemVolume
{
    [XmlElement("protocolEndpoint")]
    public bool? ProtocolEndpoint { get; set; }

    [XmlElement("remoteHost")]
    public string RemoteHost { get; set; }

    /// <summary>
    /// Filled from repeated remoteHostNames elements; null when none appear.
    /// </summary>
    [XmlElement("remoteHostNames")]
    public string[] RemoteHostNames { get; set; }

    [XmlElement("remotePath")]
    public string RemotePath { get; set; }

    [XmlElement("securityType")]
    public string SecurityType { get; set; }

    [XmlElement("userName")]
    public string UserName { get; set; }
}
