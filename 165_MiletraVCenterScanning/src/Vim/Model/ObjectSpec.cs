/*
 * Names a starting object for a property filter, whether to skip it, and the selection specs that
 * lead onward from it.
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
    public class ObjectSpec
    {
        [XmlElement("obj")]
        public ManagedObjectReference Obj { get; set; }

        /// <summary>
        /// A plain bool, so it is always written, as false when never set.
        /// </summary>
        [XmlElement("skip")]
        public bool Skip { get; set; }

        [XmlElement("selectSet")]
        public List<SelectionSpec> SelectSet { get; set; } = [];
    }
}
