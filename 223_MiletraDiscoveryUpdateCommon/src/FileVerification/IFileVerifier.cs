/*
 * Declares checks on a file against an expected hash and size, or against a certificate
 * thumbprint.
 */
using Miletra.FluentResults;

namespace Miletra.Discovery.Update.Common.FileVerification
{
    public interface IFileVerifier
    {
        Task<Result<bool>> VerifyChecksum(string file, string hash, long fileSize);

        Result<bool> VerifyDigitalSignature(string file, string thumbprint);
    }
}
