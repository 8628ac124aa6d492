/*
 * Wraps the storage DRS configuration that a StoragePod reaches through its PodStorageDrsEntry
 * property.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class PodStorageDrsEntry
    {
        [XmlElement("storageDrsConfig")]
        public StorageDrsConfigInfo StorageDrsConfig { get; set; }
    }
}
