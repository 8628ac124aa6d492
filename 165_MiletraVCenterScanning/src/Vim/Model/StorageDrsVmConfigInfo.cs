/*
 * Holds one VM's storage DRS overrides; each flag is nullable, so an unset override stays null
 * rather than false, and the anti-affinity rule is null when absent.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class StorageDrsVmConfigInfo
    {
        [XmlElement("enabled")]
        public bool? Enabled { get; set; }

        [XmlElement("behavior")]
        public string Behavior { get; set; }

        [XmlElement("intraVmAffinity")]
        public bool? IntraVmAffinity { get; set; }
        
        [XmlElement("intraVmAntiAffinity")]
        public VirtualDiskAntiAffinityRuleSpec IntraVmAntiAffinity { get; set; }
    }
}
