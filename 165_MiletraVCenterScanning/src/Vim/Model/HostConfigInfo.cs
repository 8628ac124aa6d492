/*
 * Host configuration combining product info, network setup, the admin-disabled flag and
 * hyperthreading state; each nested object is null when its element is missing.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class HostConfigInfo
{
    [XmlElement("product")]
    public AboutInfo Product { get; set; }

    [XmlElement("network")]
    public HostNetworkInfo Network { get; set; }

    [XmlElement("adminDisabled")]
    public bool? AdminDisabled { get; set; }

    public HostHyperThreadScheduleInfo HyperThread { get; set; }
}
