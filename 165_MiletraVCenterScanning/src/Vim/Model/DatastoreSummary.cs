/*
 * Summary view of a datastore, including its own reference, name, URL, capacity, free space and
 * access flags.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class DatastoreSummary
{
    [XmlElement("datastore")]
    public ManagedObjectReference Datastore { get; set; }

    [XmlElement("name")]
    public string Name { get; set; }

    [XmlElement("url")]
    public string Url { get; set; }

    /// <summary>
    /// Capacity, FreeSpace and Accessible are non-nullable and fall back to 0 or false when
    /// missing, whereas Uncommitted and MultipleHostAccess stay null.
    /// </summary>
    [XmlElement("capacity")]
    public long Capacity { get; set; }

    [XmlElement("freeSpace")]
    public long FreeSpace { get; set; }

    [XmlElement("uncommitted")]
    public long? Uncommitted { get; set; }

    [XmlElement("accessible")]
    public bool Accessible { get; set; }

    [XmlElement("multipleHostAccess")]
    public bool? MultipleHostAccess { get; set; }

    /// <summary>
    /// Type and MaintenanceMode are kept as raw strings rather than enums.
    /// </summary>
    [XmlElement("type")]
    public string Type { get; set; }

    [XmlElement("maintenanceMode")]
    public string MaintenanceMode { get; set; }
}
