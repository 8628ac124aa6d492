/*
 * Extends SelectionSpec with the object type and property path to follow, an optional skip flag,
 * and nested selection specs so traversals can chain further.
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
    public class TraversalSpec : SelectionSpec
    {
        [XmlElement("type")]
        public string Type { get; set; }

        [XmlElement("path")]
        public string Path { get; set; }

        /// <summary>
        /// Nullable, unlike ObjectSpec.Skip, so it can be left unset.
        /// </summary>
        [XmlElement("skip")]
        public bool? Skip { get; set; }

        [XmlElement("selectSet")]
        public List<SelectionSpec> SelectSet { get; set; } = [];
    }
}
