/*
 * Short host configuration: name, port, SSL thumbprint and product info; Port is a plain int, so
 * an absent port element reads as 0.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class HostConfigSummary
{
    [XmlElement("name")]
    public string Name { get; set; }

    [XmlElement("port")]
    public int Port { get; set; }

    [XmlElement("sslThumbprint")]
    public string SslThumbprint { get; set; }

    [XmlElement("product")]
    public AboutInfo Product { get; set; }
}
