/*
 * Names an object type and the property paths to read for it.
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
    public class PropertySpec
    {
        [XmlElement("type")]
        public string Type { get; set; }

        /// <summary>
        /// Nullable, so leaving it null keeps it distinct from an explicit false.
        /// </summary>
        [XmlElement("all")]
        public bool? All { get; set; }

        [XmlElement("pathSet")]
        public List<string> PathSet { get; set; } = [];
    }
}
