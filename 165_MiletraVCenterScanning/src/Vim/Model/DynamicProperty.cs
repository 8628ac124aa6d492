/*
 * A name and value pair whose value is typed object, so XmlSerializer chooses the concrete type
 * from the element's xsi:type.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class DynamicProperty
{
    [XmlElement("name")]
    public string Name { get; set; }

    [XmlElement("val")]
    public object Val { get; set; }

    /// <summary>
    /// For example, Name "name" with Val "vm1" gives "name: vm1", and a null Val gives "name: ".
    /// </summary>
    public override string ToString() => $"{Name}: {Val}";
}
