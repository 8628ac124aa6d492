// Declared for the callers in 128_PrineMex and 084 (the agent builds the service on its store factory and scanner); bodies not yet written throw NotImplementedException.
namespace Miletra.Scanning.Windows.CertificateScanning;

public partial class CertificateScanner : Miletra.PassiveScanning.Domain.Parsers.ICertificateScanner
{
}

public partial class X509StoreFactory
{
}

public partial class CertificateScanningService : PrineMex.IBL.CertificateScanning.ICertificateScanningService
{
    private readonly X509StoreFactory _storeFactory;
    private readonly Miletra.PassiveScanning.Domain.Parsers.ICertificateScanner _certificateScanner;

    public CertificateScanningService(X509StoreFactory storeFactory, Miletra.PassiveScanning.Domain.Parsers.ICertificateScanner certificateScanner)
    {
        _storeFactory = storeFactory;
        _certificateScanner = certificateScanner;
    }
}
