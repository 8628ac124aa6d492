// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.CertificateScanning;

public partial interface ICertificateScanningManager
{
    void SaveCertificatesForAsset(int assetIdNumeric, System.Collections.Generic.IEnumerable<PrineMex.Domain.CertificateScanning.Certificate> certificates, object arg2);
    void SaveCertificatesForAsset(int assetIdNumeric, System.Collections.Generic.IEnumerable<PrineMex.Domain.CertificateScanning.Certificate> certificates);
    dynamic ScanCertificates(PrineMex.Domain.Scanning.IScanningAsset asset, PrineMex.Utilities.Credentials.ICredential credential);
}

public partial interface ICertificateScanningService
{
}
