/*
 * Wraps a MethodFault with its localized text; since MethodFault.FaultCause holds another of
 * these, faults can nest into a chain that ends where FaultCause is null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class LocalizedMethodFault
    {
        [XmlElement("fault")]
        public MethodFault Fault { get; set; }

        [XmlElement("localizedMessage")]
        public string LocalizedMessage { get; set; }
    }
}
