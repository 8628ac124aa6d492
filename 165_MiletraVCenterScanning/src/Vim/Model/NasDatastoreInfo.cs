/*
 * Extends DatastoreInfo with one nas element holding the NAS volume, which is null when that
 * element is absent.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class NasDatastoreInfo : DatastoreInfo
    {
        [XmlElement("nas")]
        public HostNasVolume Nas { get; set; }
    }
}
