using System.Security.Cryptography.X509Certificates;
using PrineMex.Domain.CertificateScanning;

namespace Miletra.Scanning.Windows.CertificateScanning;

/// <summary>
/// The certificates of the local computer's stores (LocalMachine, each StoreName), as the web console's local computer page shows them:
/// a certificate found in several stores is one certificate with a location (LocalMachine\Name) per store.
/// </summary>
public partial class CertificateScanningService : PrineMex.IBL.CertificateScanning.ICertificateScanningService
{
    private readonly X509StoreFactory _storeFactory;
    private readonly Miletra.PassiveScanning.Domain.Parsers.ICertificateScanner _certificateScanner;

    public CertificateScanningService(X509StoreFactory storeFactory, Miletra.PassiveScanning.Domain.Parsers.ICertificateScanner certificateScanner)
    {
        _storeFactory = storeFactory;
        _certificateScanner = certificateScanner;
    }

    public List<Certificate> ScanCertificates()
    {
        var found = new List<Certificate>();
        foreach (var name in Enum.GetValues<StoreName>())
        {
            using var store = _storeFactory.Create(name, StoreLocation.LocalMachine);
            found.AddRange(_certificateScanner.ScanStore(store, $@"{StoreLocation.LocalMachine}\{name}"));
        }
        return found.GroupBy(certificate => certificate.Thumbprint).Select(same =>
        {
            var certificate = same.First();
            certificate.Locations = same.SelectMany(c => c.Locations).ToList();
            return certificate;
        }).ToList();
    }
}
