/*
 * Three hyperthreading flags of a host: Available, Active and Config, each false unless set.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class HostHyperThreadScheduleInfo
{
    public bool Available { get; set; }
    public bool Active { get; set; }
    public bool Config { get; set; }
}
