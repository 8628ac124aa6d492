/*
 * Declares asynchronous storage of license tokens. One call adds or updates a token, one reads a
 * token back keyed by configuration environment and token type, and one removes a given token.
 */
using System.Threading;
using System.Threading.Tasks;

using Miletra.OnPremise.AutoUpdate.Domain.Configuration;
using Miletra.OnPremise.AutoUpdate.Enum;

namespace Miletra.OnPremise.AutoUpdate.IPersistence;

public interface ILicenseTokenRepository
{
    Task AddOrUpdateLicenseTokenAsync(LicenseToken licenseToken, CancellationToken cancellationToken);

    Task<LicenseToken> GetLicenseTokenAsync(ConfigurationEnvironment environment, TokenType tokenType, CancellationToken cancellationToken);

    Task RemoveLicenseTokenAsync(LicenseToken licenseToken, CancellationToken cancellationToken);
}
