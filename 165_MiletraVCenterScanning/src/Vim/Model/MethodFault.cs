/*
 * Describes a fault by its dynamic type name, extra dynamic properties, localized messages and an
 * optional cause.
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
    public class MethodFault
    {
        [XmlElement("dynamicType")]
        public string DynamicType { get; set; }

        [XmlElement("dynamicProperty")]
        public List<DynamicProperty> DynamicProperty { get; set; } = [];

        [XmlElement("faultMessage")]
        public List<LocalizableMessage> FaultMessage { get; set; } = [];

        /// <summary>
        /// Null when the fault has no cause; otherwise follow FaultCause.Fault repeatedly to walk
        /// back to the innermost fault.
        /// </summary>
        [XmlElement("faultCause")]
        public LocalizedMethodFault FaultCause { get; set; }
    }
}
