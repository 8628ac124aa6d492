// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.CertificateScanning;

public partial interface ICertificateScanningManager
{
    void SaveCertificatesForAsset(object assetIdNumeric, object certificates, object arg2);
    void SaveCertificatesForAsset(object assetIdNumeric, object certificates);
    dynamic ScanCertificates(PrineMex.Domain.Scanning.IScanningAsset asset, PrineMex.Utilities.Credentials.ICredential credential);
}

public partial interface ICertificateScanningService
{
}
