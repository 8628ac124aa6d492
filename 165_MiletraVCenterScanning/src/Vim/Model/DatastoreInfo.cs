/*
 * Detailed datastore info. XmlInclude lets an xsi:type of VmfsDatastoreInfo or NasDatastoreInfo
 * deserialize into those subclasses, which Datastore.Info then holds.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[XmlInclude(typeof(VmfsDatastoreInfo))]
[XmlInclude(typeof(NasDatastoreInfo))]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class DatastoreInfo
{
    [XmlElement("aliasOf")]
    public string AliasOf { get; set; }

    [XmlElement("containerId")]
    public string ContainerId { get; set; }

    /// <summary>
    /// The size values are long? so large values fit, and an absent element stays null rather than
    /// 0.
    /// </summary>
    [XmlElement("freeSpace")]
    public long? FreeSpace { get; set; }

    [XmlElement("maxFileSize")]
    public long? MaxFileSize { get; set; }

    [XmlElement("maxVirtualRDMFileSize")]
    public long? MaxVirtualRDMFileSize { get; set; }

    [XmlElement("maxPhysicalRDMFileSize")]
    public long? MaxPhysicalRDMFileSize { get; set; }

    [XmlElement("maxVirtualDiskCapacity")]
    public long? MaxVirtualDiskCapacity { get; set; }

    [XmlElement("name")]
    public string Name { get; set; }

    /// <summary>
    /// XmlSerializer parses this from an xs:dateTime string; it stays null when the element is
    /// missing.
    /// </summary>
    [XmlElement("timestamp")]
    public DateTime? Timestamp { get; set; }

    [XmlElement("url")]
    public string Url { get; set; }
}
