/*
 * Declares a cancellable async fetch of a new license token for an environment, a token type and a
 * service version. The response may be null.
 */
using Miletra.OnPremise.AutoUpdate.Domain.Configuration;
using Miletra.OnPremise.AutoUpdate.Enum;

namespace Miletra.OnPremise.AutoUpdate.IBL.Configuration;

public interface ICreateLicenseTokenManager
{
    public Task<CreateLicenseTokenResponse?> FetchNewTokenAsync(ConfigurationEnvironment environment, TokenType tokenType, string serviceVersion, CancellationToken cancellationToken);
}
