/*
 * Declares asynchronous checking of a file's checksum against an expected hash.
 */
using System.Threading.Tasks;
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.Shared.FileVerification
{
    public interface IFileVerifier
    {
        Task<Result<bool>> VerifyChecksum(string file, string hash);
    }
}
