/*
 * Holds the pod-level storage DRS settings: on/off flags, the default VM behaviour, the balancing
 * interval, nested space and I/O threshold blocks, and a rule list.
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
    public class StorageDrsPodConfigInfo
    {
        /// <summary>
        /// This and the next flag are plain bools, so an absent element reads as false, unlike the
        /// nullable interval and affinity values below, which stay null.
        /// </summary>
        [XmlElement("enabled")]
        public bool Enabled { get; set; }

        [XmlElement("ioLoadBalanceEnabled")]
        public bool IoLoadBalanceEnabled { get; set; }

        [XmlElement("defaultVmBehavior")]
        public string DefaultVmBehavior { get; set; }

        [XmlElement("loadBalanceInterval")]
        public int? LoadBalanceInterval { get; set; }

        [XmlElement("defaultIntraVmAffinity")]
        public bool? DefaultIntraVmAffinity { get; set; }

        [XmlElement("spaceLoadBalanceConfig")]
        public StorageDrsSpaceLoadBalanceConfig SpaceLoadBalanceConfig { get; set; }

        [XmlElement("ioLoadBalanceConfig")]
        public StorageDrsIoLoadBalanceConfig IoLoadBalanceConfig { get; set; }

        /// <summary>
        /// Each rule element adds one ClusterRuleInfo; none leaves the list empty rather than null.
        /// </summary>
        [XmlElement("rule")]
        public List<ClusterRuleInfo> Rule { get; set; } = [];
    }
}
