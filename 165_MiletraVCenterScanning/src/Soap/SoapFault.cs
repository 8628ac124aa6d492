/*
 * XML shape of a SOAP 1.1 Fault element; its code, string and actor children carry no namespace.
 */
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Soap;

[XmlRoot("Fault", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
public class SoapFault {
    [XmlElement("faultcode", Namespace="")]
    public string Code { get; set; }

    [XmlElement("faultstring", Namespace="")]
    public string String { get; set; }

    [XmlElement("faultactor", Namespace="")]
    public string Actor { get; set; }
}
