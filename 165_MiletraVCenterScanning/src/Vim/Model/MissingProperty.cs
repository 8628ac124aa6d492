/*
 * Pairs a property path with the fault reported for it; ObjectContent declares a list of these as
 * MissingSet.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class MissingProperty
    {
        [XmlElement("path")]
        public string Path { get; set; }

        [XmlElement("fault")]
        public LocalizedMethodFault Fault { get; set; }
    }
}
