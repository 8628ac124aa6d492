/*
 * Holds two optional space thresholds as nullable ints; a missing element leaves null, which
 * differs from a present value of 0.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class StorageDrsSpaceLoadBalanceConfig
    {
        [XmlElement("spaceUtilizationThreshold")]
        public int? SpaceUtilizationThreshold { get; set; }

        [XmlElement("minSpaceUtilizationDifference")]
        public int? MinSpaceUtilizationDifference { get; set; }
    }
}
