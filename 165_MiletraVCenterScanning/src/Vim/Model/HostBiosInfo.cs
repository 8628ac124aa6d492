/*
 * BIOS version string and release date of a host; ReleaseDate stays null when the releaseDate
 * element is absent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class HostBiosInfo
{
    [XmlElement("biosVersion")]
    public string BiosVersion { get; set; }

    [XmlElement("releaseDate")]
    public DateTime? ReleaseDate { get; set; }
}
