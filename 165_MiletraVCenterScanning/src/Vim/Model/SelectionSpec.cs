/*
 * Carries only a name; the XmlInclude lets any SelectionSpec-typed slot hold a TraversalSpec,
 * marked with xsi:type.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [XmlInclude(typeof(TraversalSpec))]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class SelectionSpec
    {
        [XmlElement("name")]
        public string Name { get; set; }
    }
}
