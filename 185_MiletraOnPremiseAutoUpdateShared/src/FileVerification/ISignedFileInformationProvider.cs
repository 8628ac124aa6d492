/*
 * Contract for obtaining the certificate thumbprint of a signed file, wrapped in a result.
 */
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.Shared.FileVerification;

public interface ISignedFileInformationProvider
{
    Result<string> GetCertificateThumbprint(string file);
}
