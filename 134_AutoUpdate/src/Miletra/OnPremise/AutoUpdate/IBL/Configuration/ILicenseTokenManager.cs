/*
 * Declares an internal async token lookup with the same inputs as FetchNewTokenAsync, returning a
 * nullable LicenseToken.
 */
using Miletra.OnPremise.AutoUpdate.Domain.Configuration;
using Miletra.OnPremise.AutoUpdate.Enum;

namespace Miletra.OnPremise.AutoUpdate.IBL.Configuration;

internal interface ILicenseTokenManager
{
    Task<LicenseToken?> GetLicenseTokenAsync(ConfigurationEnvironment environment, TokenType tokenType,
        string serviceVersion, CancellationToken cancellationToken);
}
