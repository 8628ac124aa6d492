/*
 * Base description of a host file system volume; XmlInclude lets a HostNasVolume xsi:type
 * deserialize into the NAS subclass with its extra fields.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[XmlInclude(typeof(HostNasVolume))]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class HostFileSystemVolume
{
    [XmlElement("capacity")]
    public long? Capacity { get; set; }

    [XmlElement("name")]
    public string Name { get; set; }

    [XmlElement("type")]
    public string Type { get; set; }
}
