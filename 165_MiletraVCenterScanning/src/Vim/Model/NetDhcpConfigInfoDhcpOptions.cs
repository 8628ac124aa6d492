/*
 * Holds a single enable flag; as a plain bool it reads false both when the option is off and when
 * the element is absent.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class NetDhcpConfigInfoDhcpOptions
    {
        [XmlElement("enable")]
        public bool Enable { get; set; }
    }
}
