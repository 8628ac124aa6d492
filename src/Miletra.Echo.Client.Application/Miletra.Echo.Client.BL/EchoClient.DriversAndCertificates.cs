// The Windows scan's driver and certificate sections, in the layout the service's XmlDriverDataExtractor and XmlCertificateDataExtractor
// read (each section's items under Details, their properties as elements with the text in "value", as the other sections).
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using PrineMex.Domain;

namespace Miletra.Echo.Client.BL;

public partial class EchoClient
{
    /// <summary>The system, signed PnP and printer drivers: each section's WMI rows.</summary>
    private XElement[] ScanDrivers() =>
        _driverScanner.ScanDrivers().Select(section => new XElement(section.Key, section.Value.Select(item => new XElement("ITEM",
            item.Where(p => p.Value != null).Select(p => new XElement(p.Key, new XAttribute("value", WmiValue(p.Value)))))))).ToArray();

    /// <summary>The local computer's certificates: an item per store a certificate is in.</summary>
    private XElement ScanCertificates()
    {
        static XElement Value(string name, object value) => value == null ? null : new XElement(name, new XAttribute("value", value));
        return new XElement(Constants.CertificatesSection, _certificateScanningService.ScanCertificates().SelectMany(certificate => certificate.Locations.Select(location =>
            new XElement("ITEM", Value("FriendlyName", certificate.FriendlyName), Value("SubjectName", certificate.SubjectName), Value("IssuerName", certificate.IssuerName),
                Value("Serial", certificate.Serial), Value("Thumbprint", certificate.Thumbprint), Value("NotBefore", certificate.NotBefore.ToString("s", CultureInfo.InvariantCulture)),
                Value("NotAfter", certificate.NotAfter.ToString("s", CultureInfo.InvariantCulture)), Value("HasPrivateKey", certificate.HasPrivateKey ? "1" : "0"),
                Value("Archived", certificate.Archived ? "1" : "0"), Value("Folder", location.Folder)))));
    }
}
