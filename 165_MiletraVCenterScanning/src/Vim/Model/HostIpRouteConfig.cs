/*
 * Routing settings of a host network, of which only the default gateway string is mapped.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class HostIpRouteConfig
{
    [XmlElement("defaultGateway")]
    public string DefaultGateway { get; set; }
}
