using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using PrineMex.Domain.CertificateScanning;

namespace Miletra.Scanning.Windows.CertificateScanning;

/// <summary>The certificates of one certificate store as tblCertificate keeps them. A store the computer does not have (or, off Windows,
/// one .NET does not keep there: only Root and CertificateAuthority of LocalMachine) has none.</summary>
public partial class CertificateScanner : Miletra.PassiveScanning.Domain.Parsers.ICertificateScanner
{
    public List<Certificate> ScanStore(X509Store store, string folder)
    {
        try
        {
            store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly | OpenFlags.IncludeArchived);
        }
        catch (CryptographicException)
        {
            return new List<Certificate>();
        }
        return store.Certificates.Select(certificate => new Certificate
        {
            FriendlyName = certificate.FriendlyName, SubjectName = certificate.Subject, IssuerName = certificate.Issuer, Serial = certificate.SerialNumber,
            Thumbprint = certificate.Thumbprint, NotBefore = certificate.NotBefore, NotAfter = certificate.NotAfter, HasPrivateKey = certificate.HasPrivateKey,
            Archived = certificate.Archived, Locations = new List<CertificateLocation> { new() { Folder = folder } },
        }).ToList();
    }
}
