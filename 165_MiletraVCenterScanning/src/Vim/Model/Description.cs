/*
 * A label and summary text pair; XmlInclude makes ElementDescription, which adds a key,
 * deserializable wherever a Description is expected.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[XmlInclude(typeof(ElementDescription))]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class Description
{
    [XmlElement("label")]
    public string Label { get; set; }

    [XmlElement("summary")]
    public string Summary { get; set; }
}
