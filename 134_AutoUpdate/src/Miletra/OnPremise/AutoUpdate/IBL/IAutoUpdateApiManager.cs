/*
 * Declares the internal update availability query. It takes a component version, a schema version,
 * an installation mode, a license token and an environment, and may return null instead of a
 * response. It is async and cancellable.
 */
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.Domain.CommunicationMessages;
using Miletra.OnPremise.AutoUpdate.Domain.Configuration;
using Miletra.OnPremise.AutoUpdate.Enum;

namespace Miletra.OnPremise.AutoUpdate.IBL;

internal interface IAutoUpdateApiManager
{
    Task<IsUpdateAvailableResponse?> IsUpdateAvailable(string componentVersion, int schemaVersion,
        InstallationMode installationMode, LicenseToken licenseToken, ConfigurationEnvironment environment,
        CancellationToken cancellationToken);
}
