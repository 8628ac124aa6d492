/*
 * Adds nothing to ClusterRuleInfo; its type alone marks the rule kind that StorageDrsVmConfigInfo
 * holds.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class VirtualDiskAntiAffinityRuleSpec : ClusterRuleInfo
    {
    }
}
