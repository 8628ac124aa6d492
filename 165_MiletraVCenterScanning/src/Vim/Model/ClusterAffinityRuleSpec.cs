/*
 * Extends ClusterRuleInfo with the vm references of the rule, read from repeated vm elements; the
 * array stays null when none appear.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class ClusterAffinityRuleSpec : ClusterRuleInfo
{
    [XmlElement("vm")]
    public ManagedObjectReference[] Vm { get; set; }
}
