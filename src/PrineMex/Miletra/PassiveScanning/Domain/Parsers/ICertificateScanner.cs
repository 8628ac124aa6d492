using System.Security.Cryptography.X509Certificates;
using PrineMex.Domain.CertificateScanning;

namespace Miletra.PassiveScanning.Domain.Parsers;

public partial interface ICertificateScanner
{
    /// <summary>The certificates of a store, each located in the folder given.</summary>
    List<Certificate> ScanStore(X509Store store, string folder);
}
