using System.Globalization;
using System.Xml;
using PrineMex.Domain;
using PrineMex.Domain.CertificateScanning;
using PrineMex.Domain.Scanning;

namespace PrineMex.Utilities.Data;

/// <summary>
/// The certificates of an agent or push scan's XML. Their layout is the one PushScanningService reads for the other sections (the agent,
/// EchoClient, writes it so): under /MILETRA/Details the element Constants.CertificatesSection holding one element per store a
/// certificate was found in, whose children are the certificate's properties (FriendlyName, SubjectName, IssuerName, Serial, Thumbprint,
/// NotBefore and NotAfter as yyyy-MM-ddTHH:mm:ss, HasPrivateKey and Archived as 1/0) and its store's Folder, each with its text in the
/// attribute "value". The elements of one thumbprint make one certificate with a location per folder; null when the XML has no such section.
/// </summary>
public static partial class XmlCertificateDataExtractor
{
    public static List<Certificate> ExtractCertificateDataFromXml(object myScanningAsset, XmlDocument document)
    {
        var assetId = (myScanningAsset as IScanningAsset)?.AssetIdNumeric ?? 0;
        DateTime Date(string value) => DateTime.Parse(value, CultureInfo.InvariantCulture);
        return XmlDriverDataExtractor.Items(document, Constants.CertificatesSection)?.GroupBy(item => item("Thumbprint")).Select(found =>
        {
            var item = found.First();
            return new Certificate
            {
                FriendlyName = item("FriendlyName"), SubjectName = item("SubjectName"), IssuerName = item("IssuerName"), Serial = item("Serial"),
                Thumbprint = found.Key, NotBefore = Date(item("NotBefore")), NotAfter = Date(item("NotAfter")),
                HasPrivateKey = item("HasPrivateKey") == "1", Archived = item("Archived") == "1",
                Locations = found.Select(location => new CertificateLocation { AssetId = assetId, Folder = location("Folder") }).ToList(),
            };
        }).ToList();
    }
}
