/*
 * Holds one returned object reference together with its list of property values.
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
    public class ObjectContent
    {
        [XmlElement("obj")]
        public ManagedObjectReference Obj { get; set; }

        [XmlElement("propSet")]
        public List<DynamicProperty> PropSet { get; set; } = [];

        /// <summary>
        /// XmlIgnore makes the serializer skip this list when reading and writing, so the
        /// missingSet element name has no effect and the list holds only what code adds.
        /// </summary>
        [XmlIgnore]
        [XmlElement("missingSet")]
        public List<MissingProperty> MissingSet { get; set; } = [];
    }
}
