/*
 * Extends Description with a string key, read from the key element alongside label and summary.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class ElementDescription : Description
{
    [XmlElement("key")]
    public string Key { get; set; }
}
