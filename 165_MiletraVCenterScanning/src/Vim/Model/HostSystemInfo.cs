/*
 * Holds a host's identifying entries, where each otherIdentifyingInfo element adds one item and
 * none leaves the list empty instead of null.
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
    public class HostSystemInfo
    {
        [XmlElement("otherIdentifyingInfo")]
        public List<HostSystemIdentificationInfo> OtherIdentifyingInfo { get; set; } = [];
    }
}
