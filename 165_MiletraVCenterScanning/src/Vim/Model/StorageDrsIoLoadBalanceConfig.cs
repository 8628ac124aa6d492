/*
 * Holds two optional I/O thresholds as nullable ints, so a missing element stays null and can be
 * told apart from an explicit 0.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class StorageDrsIoLoadBalanceConfig
    {
        [XmlElement("ioLatencyThreshold")]
        public int? IoLatencyThreshold { get; set; }

        [XmlElement("ioLoadImbalanceThreshold")]
        public int? IoLoadImbalanceThreshold { get; set; }
    }
}
