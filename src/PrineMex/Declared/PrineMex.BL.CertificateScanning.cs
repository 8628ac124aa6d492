// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.CertificateScanning;

public partial class CertificateScanningManager : PrineMex.IBL.CertificateScanning.ICertificateScanningManager
{
    public dynamic ScanCertificates(PrineMex.Domain.Scanning.IScanningAsset asset, PrineMex.Utilities.Credentials.ICredential credential) => throw new NotImplementedException();
}
