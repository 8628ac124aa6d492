/*
 * Pairs an identifier string with an ElementDescription naming its kind; either property is null
 * when its element is absent.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class HostSystemIdentificationInfo
    {
        [XmlElement("identifierValue")]
        public string IdentifierValue { get; set; }

        [XmlElement("identifierType")]
        public ElementDescription IdentifierType { get; set; }
    }
}
