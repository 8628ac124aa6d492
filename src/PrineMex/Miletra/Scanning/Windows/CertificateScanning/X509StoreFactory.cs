using System.Security.Cryptography.X509Certificates;

namespace Miletra.Scanning.Windows.CertificateScanning;

/// <summary>The certificate stores of the computer the agent runs on.</summary>
public partial class X509StoreFactory
{
    public X509Store Create(StoreName name, StoreLocation location) => new X509Store(name, location);
}
