/*
 * Pairs a string key with a value typed only as object, so callers must check its runtime type
 * before using it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class KeyAnyValue
    {
        [XmlElement("key")]
        public string Key { get; set; }

        [XmlElement("value")]
        public object Value { get; set; }
    }
}
