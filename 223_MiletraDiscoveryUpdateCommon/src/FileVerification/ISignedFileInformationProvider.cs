/*
 * Declares a lookup of a file's certificate thumbprint, returned as a Result.
 */
using Miletra.FluentResults;

namespace Miletra.Discovery.Update.Common.FileVerification
{
    public interface ISignedFileInformationProvider
    {
        public Result<string> GetCertificateThumbprint(string file);
    }
}
