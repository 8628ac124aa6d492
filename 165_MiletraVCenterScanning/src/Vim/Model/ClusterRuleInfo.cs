/*
 * Base shape of a cluster rule read from vim25 XML. XmlInclude lets the serializer return
 * VirtualDiskAntiAffinityRuleSpec or ClusterAffinityRuleSpec when the element carries their
 * xsi:type.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[XmlInclude(typeof(VirtualDiskAntiAffinityRuleSpec))]
[XmlInclude(typeof(ClusterAffinityRuleSpec))]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class ClusterRuleInfo
{
    /// <summary>
    /// The flags and the key are nullable, so an element absent from the response stays null
    /// instead of defaulting to false or 0.
    /// </summary>
    [XmlElement("enabled")]
    public bool? Enabled { get; set; }

    [XmlElement("inCompliance")]
    public bool? InCompliance { get; set; }

    [XmlElement("key")]
    public int? Key { get; set; }

    [XmlElement("mandatory")]
    public bool? Mandatory { get; set; }

    [XmlElement("name")]
    public string Name { get; set; }

    [XmlElement("rulUuid")]
    public string RuleUuid { get; set; }

    [XmlElement("status")]
    public ManagedEntityStatus? Status { get; set; }

    [XmlElement("userCreated")]
    public bool? UserCreated { get; set; }
}
