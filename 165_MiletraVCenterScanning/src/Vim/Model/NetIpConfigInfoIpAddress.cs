/*
 * Holds one address with its prefix length, normalising the address text whenever it is set.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class NetIpConfigInfoIpAddress
    {
        private string _ipAddress = string.Empty;

        [XmlElement("ipAddress")]
        public string IpAddress
        {
            get => _ipAddress;
            // Trims surrounding whitespace and turns null into an empty string, so ' x ' is stored
            // as 'x' and the getter never returns null.
            set => _ipAddress = value?.Trim() ?? string.Empty;
        }
        
        [XmlElement("prefixLength")]
        public int PrefixLength { get; set; }
    }
}
