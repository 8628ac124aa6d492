/*
 * Splits storage DRS settings into one pod-level block and a list of per-VM entries; each vmConfig
 * element adds one entry, and with none the list stays empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class StorageDrsConfigInfo
    {
        [XmlElement("podConfig")]
        public StorageDrsPodConfigInfo PodConfig { get; set; }
        
        [XmlElement("vmConfig")]
        public List<StorageDrsVmConfigInfo> VmConfig { get; set; } = [];
    }
}
