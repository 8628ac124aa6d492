/*
 * Carries a message key, its arguments as key/value pairs and the rendered text; the argument list
 * starts empty and gains one entry per arg element.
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
    public class LocalizableMessage
    {
        [XmlElement("key")]
        public string Key { get; set; }

        [XmlElement("arg")]
        public List<KeyAnyValue> Arg { get; set; } = [];

        [XmlElement("message")]
        public string Message { get; set; }
    }
}
