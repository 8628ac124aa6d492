/*
 * Combines which properties to fetch with which objects to start from; both lists are written as
 * repeated elements with no wrapper.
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
    public class PropertyFilterSpec
    {
        [XmlElement("propSet")]
        public List<PropertySpec> PropSet { get; set; } = [];

        [XmlElement("objectSet")]
        public List<ObjectSpec> ObjectSet { get; set; } = [];

        /// <summary>
        /// A plain bool, so it is always sent, as false unless set.
        /// </summary>
        [XmlElement("reportMissingObjectsInResults")]
        public bool ReportMissingObjectsInResults { get; set; }
    }
}
