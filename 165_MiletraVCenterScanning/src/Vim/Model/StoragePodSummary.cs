/*
 * Holds capacity and free space as longs, so values past int's limit of about 2.1 billion fit; a
 * missing element leaves 0.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class StoragePodSummary
    {
        [XmlElement("capacity")]
        public long Capacity { get; set; }

        [XmlElement("freeSpace")]
        public long FreeSpace { get; set; }
    }
}
