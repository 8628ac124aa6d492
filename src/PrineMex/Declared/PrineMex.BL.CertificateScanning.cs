// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.CertificateScanning;

public partial class CertificateScanningManager : PrineMex.IBL.CertificateScanning.ICertificateScanningManager
{
    public void SaveCertificatesForAsset(object assetIdNumeric, object certificates, object arg2) => throw new NotImplementedException();
    public void SaveCertificatesForAsset(object assetIdNumeric, object certificates) => throw new NotImplementedException();
    public dynamic ScanCertificates(PrineMex.Domain.Scanning.IScanningAsset asset, PrineMex.Utilities.Credentials.ICredential credential) => throw new NotImplementedException();
}

