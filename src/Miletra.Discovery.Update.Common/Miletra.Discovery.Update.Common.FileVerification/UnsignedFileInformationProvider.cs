// Missing product code: the ISignedFileInformationProvider of the platforms without a code signature check (Linux),
// where 223's Configuration registers none. A file there carries no signer, so asking for one fails.
namespace Miletra.Discovery.Update.Common.FileVerification;

public class UnsignedFileInformationProvider : ISignedFileInformationProvider
{
    public Result<string> GetCertificateThumbprint(string file) => Result.Fail($"{file}: files carry no code signature on this platform.");
}
