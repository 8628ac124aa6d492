/*
 * Switches the installation into and out of a read-only maintenance mode by setting or clearing a
 * timestamp on the stored migration config, then restarting the installed website and service.
 * IsMigrated reports the mode by checking whether that timestamp is set. Start and Stop each read
 * the config first and return early when it is already in the requested state, so repeated calls
 * neither write the config again nor restart anything.
 */
using Microsoft.Extensions.Logging;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.IBL.Helper;
using Miletra.OnPremise.AutoUpdate.IBL.Migration;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Miletra.OnPremise.AutoUpdate.Shared.ServiceControl;

namespace Miletra.OnPremise.AutoUpdate.BL.Migration;

public class OnPremInstallationReadOnlyMode(
    IMigrateToNetworkDiscoveryConfigRepository migrateToNetworkDiscoveryConfigRepository,
    IDateTimeService dateTimeService,
    IMiletraInstallationInformationProvider miletraInstallationInformationProvider,
    IServiceControllerProvider serviceControllerProvider,
    IIisServiceControllerProvider iisServiceControllerProvider,
    ILogger<OnPremInstallationReadOnlyMode> logger) : IOnPremInstallationReadOnlyMode
{
    public async Task<bool> IsMigrated(CancellationToken cancellationToken)
    {
        MigrateToNetworkDiscoveryConfig? configuration =
            await migrateToNetworkDiscoveryConfigRepository.GetConfigAsync(cancellationToken);
        return configuration?.MigrateToNetworkDiscovery is not null;
    }

    public async Task Start(CancellationToken cancellationToken)
    {
        MigrateToNetworkDiscoveryConfig? configuration =
            await migrateToNetworkDiscoveryConfigRepository.GetConfigAsync(cancellationToken);

        // With no stored config, Start does nothing, so the mode can only be entered once a config
        // record exists.
        if (configuration == null || configuration.MigrateToNetworkDiscovery is not null)
        {
            return;
        }

        // A non-null timestamp is what marks the mode as active, and it is taken from the database
        // clock.
        configuration.MigrateToNetworkDiscovery = dateTimeService.GetDatabaseDateTime();
        await migrateToNetworkDiscoveryConfigRepository.UpdateConfigAsync(configuration, cancellationToken);

        logger.LogInformation("Maintenance mode started...");

        await RestartServiceAndWebsite();
    }

    /// <summary>
    /// Passing restart as false clears the flag without touching the running website or service.
    /// </summary>
    public async Task Stop(CancellationToken cancellationToken, bool restart = true)
    {
        MigrateToNetworkDiscoveryConfig? configuration =
            await migrateToNetworkDiscoveryConfigRepository.GetConfigAsync(cancellationToken);

        // The null-conditional check covers both a missing config and a mode that is already off.
        if (configuration?.MigrateToNetworkDiscovery is null)
        {
            return;
        }

        configuration.MigrateToNetworkDiscovery = null;
        await migrateToNetworkDiscoveryConfigRepository.UpdateConfigAsync(configuration, cancellationToken);

        if (restart)
        {
            await RestartServiceAndWebsite();
        }
    }

    /// <summary>
    /// The website is restarted before the service, and each only when the installation info
    /// reports it installed. The config is already saved by the time this runs.
    /// </summary>
    public async Task RestartServiceAndWebsite()
    {
        MiletraInstallation installations = miletraInstallationInformationProvider.GetInstalledMiletraInfo();
        if (installations.IsWebsiteInstalled)
        {
            await RestartWebsite(installations);
        }

        if (installations.IsServiceInstalled)
        {
            IServiceController? controller = serviceControllerProvider
                .GetService("prinemex");
            // A missing controller is skipped silently. Errors from this stop or start are not
            // caught here, unlike the website restart, so they reach the caller of Start or Stop.
            if (controller is not null)
            {
                await controller.Stop();
                await controller.Start();
            }
        }
    }

    private async Task RestartWebsite(MiletraInstallation installation)
    {
        // IIS goes through the IIS provider, while IISExpress and any other mode use the general
        // service controller. Failures in either branch are logged and not rethrown.
        switch (installation.WebsiteInstallationMode)
        {
            case WebsiteInstallationMode.IIS:
                IServiceController? iisService = iisServiceControllerProvider.GetService("Miletra Web Site");
                if (iisService is not null)
                {
                    try
                    {
                        await iisService.Stop();
                        await iisService.Start();
                    }
                    catch (Exception e)
                    {
                        logger.LogError(e, "Failed to restart IIS website.");
                    }
                }

                break;
            case WebsiteInstallationMode.IISExpress:
            default:
                IServiceController? iisExpressService = serviceControllerProvider.GetService("IISExpressSVC");

                if (iisExpressService is not null)
                {
                    try
                    {
                        await iisExpressService.Stop();
                        await iisExpressService.Start();
                    }
                    catch (Exception e)
                    {
                        logger.LogError(e, "Failed to restart IIS Express service.");
                    }
                }

                break;
        }
    }
}
