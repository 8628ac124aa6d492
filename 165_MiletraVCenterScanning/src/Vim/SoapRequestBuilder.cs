/*
 * Builds vim25 SOAP request strings from serializable body objects. The static constructor fixes
 * the writer settings and a namespace map that binds the "urn" prefix. GetSoapXml serializes the
 * body and strips the namespace declaration the serializer puts on the root. It then adds "urn:"
 * to the root's opening and closing tags and drops the fragment into a fixed envelope that
 * declares the same prefix.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim
{
    public static class SoapRequestBuilder
    {
        private static readonly XmlWriterSettings WriterSettings;
        private static readonly XmlSerializerNamespaces SerializerNamespaces;

        static SoapRequestBuilder()
        {
            // No XML declaration or indentation is written, because the fragment is pasted into
            // the envelope's body as is.
            WriterSettings = new XmlWriterSettings
            {
                OmitXmlDeclaration = true,
                Indent = false,
                NamespaceHandling = NamespaceHandling.OmitDuplicates
            };

            SerializerNamespaces = new XmlSerializerNamespaces();
            // The prefix and URI must equal both NamespaceReplace and the envelope's xmlns:urn, or
            // the removed declaration leaves the prefix unbound.
            SerializerNamespaces.Add("urn", "urn:vim25");
        }

        public static string GetSoapXml<T>(T body)
        {
            var bodyXmlString = ToXmlString(body);

            return String.Format(SoapEnvelopeTemplate, bodyXmlString);
        }

        private static string ToXmlString<T>(T input)
        {
            using (var stringWriter = new StringWriter())
            using (var xmlWriter = XmlWriter.Create(stringWriter, WriterSettings))
            {
                // The serializer is built from the static type T, not the runtime type of the
                // body.
                var serializer = new XmlSerializer(typeof(T));

                serializer.Serialize(xmlWriter, input, SerializerNamespaces);
                var xmlString = stringWriter.ToString();

                //replace VimObject with urn
                var indexOfFirstBracket = xmlString.IndexOf('<', StringComparison.Ordinal);
                // The index is taken before Replace. That still works because the declaration
                // follows the first '<'. Example: "<Body xmlns:urn=\"urn:vim25\"><x/></Body>"
                // becomes "<urn:Body ><x/></Body>". Child elements keep whatever prefix the
                // serializer gave them.
                var xmlStringWithNamespace = xmlString.Replace(NamespaceReplace, string.Empty).Insert(indexOfFirstBracket + 1, "urn:");

                //replace last object with urn
                var indexOfLastClosingTag = xmlStringWithNamespace.LastIndexOf("</", StringComparison.Ordinal);
                // The last "</" belongs to the root's closing tag, so "</Body>" becomes
                // "</urn:Body>" to match the opening tag.
                var xmlStringWithNamespaceAndLastClosingTag = xmlStringWithNamespace.Insert(indexOfLastClosingTag + 2, "urn:");
                return xmlStringWithNamespaceAndLastClosingTag;
            }
        }

        private const string SoapEnvelopeTemplate = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                                                   "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:urn=\"urn:vim25\">" +
                                                   "<soapenv:Header/>" +
                                                   "<soapenv:Body>" +
                                                   "{0}" +
                                                   "</soapenv:Body>" +
                                                   "</soapenv:Envelope>";

        /// <summary>
        /// Must match the serializer's emitted attribute character for character, or Replace leaves
        /// it in place.
        /// </summary>
        private const string NamespaceReplace = "xmlns:urn=\"urn:vim25\"";
    }
}
