/*
 * Runs one pass of moving this on-premise installation to network discovery, or of undoing that
 * move. RunMigrationProcess first gives RevertMigrationIfNeeded a chance to act. If it does not,
 * the method loads a pending migration record, checks prerequisites, marks the record Started,
 * enters read-only mode, then installs and verifies. EndMigration stores the outcome as Success or
 * Error. The same migration object is changed in place and saved through the repository at each
 * status change. Per-server state is keyed by the lowercased machine name, and global read-only
 * mode is only stopped on revert once no server is still migrated.
 */
using FluentResults;
using Microsoft.Extensions.Logging;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.Domain.Migration;
using Miletra.OnPremise.AutoUpdate.IBL.Helper;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Miletra.OnPremise.AutoUpdate.Service;
using Miletra.OnPremise.AutoUpdate.Utilities;

namespace Miletra.OnPremise.AutoUpdate.BL.Migration;

/// <summary>
/// Manages the migration process to Onprem Network Discovery.
/// </summary>
public class MigrateToNetworkDiscovery : Miletra.OnPremise.AutoUpdate.IBL.Migration.IMigrateToNetworkDiscovery
{
    private readonly ILogger<MigrateToNetworkDiscovery> _logger;
    private readonly Miletra.OnPremise.AutoUpdate.IBL.Migration.INetworkDiscoveryInstaller _networkDiscoveryInstaller;
    private readonly ICheckForNewVersion _checkForNewVersion;
    private readonly INetworkDiscoveryMigrationRepository _networkDiscoveryMigrationRepository;
    private readonly IDateTimeService _dateTimeService;
    private readonly IMiletraInstallationInformationProvider _miletraInstallationInformationProvider;
    private readonly Miletra.OnPremise.AutoUpdate.IBL.Migration.IOnPremInstallationReadOnlyMode _onPremInstallationReadOnlyMode;
    private readonly Miletra.OnPremise.AutoUpdate.IBL.Migration.IMigrateToNetworkDiscoveryPrerequisitehecks _migrateToNetworkDiscoveryPrerequisitehecks;
    private readonly IRegistryMethods _registryMethods;
    private readonly ICloudMessageRepository _cloudMessageRepository;
    private readonly IMigrateToNetworkDiscoveryConfigRepository _migrateToNetworkDiscoveryConfigRepository;
    private readonly Miletra.OnPremise.AutoUpdate.IBL.Migration.IMigrateToNetworkDiscoveryVerifier _migrateToNetworkDiscoveryVerifier;


    /// <summary>
    /// Initializes a new instance of the <see cref="MigrateToNetworkDiscovery"/> class.
    /// </summary>
    public MigrateToNetworkDiscovery(
        ILogger<MigrateToNetworkDiscovery> logger,
        Miletra.OnPremise.AutoUpdate.IBL.Migration.INetworkDiscoveryInstaller networkDiscoveryInstaller,
        ICheckForNewVersion checkForNewVersion,
        INetworkDiscoveryMigrationRepository networkDiscoveryMigrationRepository,
        IDateTimeService dateTimeService,
        IMiletraInstallationInformationProvider miletraInstallationInformationProvider,
        Miletra.OnPremise.AutoUpdate.IBL.Migration.IOnPremInstallationReadOnlyMode onPremInstallationReadOnlyMode,
        Miletra.OnPremise.AutoUpdate.IBL.Migration.IMigrateToNetworkDiscoveryPrerequisitehecks migrateToNetworkDiscoveryPrerequisitehecks,
        IRegistryMethods registryMethods,
        ICloudMessageRepository cloudMessageRepository,
        IMigrateToNetworkDiscoveryConfigRepository migrateToNetworkDiscoveryConfigRepository,
        Miletra.OnPremise.AutoUpdate.IBL.Migration.IMigrateToNetworkDiscoveryVerifier migrateToNetworkDiscoveryVerifier
        )
    {
        _logger = logger;
        _networkDiscoveryInstaller = networkDiscoveryInstaller;
        _checkForNewVersion = checkForNewVersion;
        _networkDiscoveryMigrationRepository = networkDiscoveryMigrationRepository;
        _dateTimeService = dateTimeService;
        _miletraInstallationInformationProvider = miletraInstallationInformationProvider;
        _onPremInstallationReadOnlyMode = onPremInstallationReadOnlyMode;
        _migrateToNetworkDiscoveryPrerequisitehecks = migrateToNetworkDiscoveryPrerequisitehecks;
        _registryMethods = registryMethods;
        _cloudMessageRepository = cloudMessageRepository;
        _migrateToNetworkDiscoveryConfigRepository = migrateToNetworkDiscoveryConfigRepository;
        _migrateToNetworkDiscoveryVerifier = migrateToNetworkDiscoveryVerifier;
    }

    /// <summary>
    /// Runs the full migration process.
    /// </summary>
    /// <param name="installation">The installation of onprem.</param>
    /// <param name="stoppingToken">Cancellation token to support graceful cancellation.</param>
    /// <returns>A Task that represents the async operation.</returns>
    public async Task RunMigrationProcess(MiletraInstallation installation, CancellationToken stoppingToken)
    {
        // Any exception is logged and swallowed so the caller can keep running. If it happens
        // after StartMigration, EndMigration is not reached and the stored record keeps its
        // Started status.
        try
        {
            if (stoppingToken.IsCancellationRequested)
            {
                return;
            }

            // Revert takes precedence over starting a new migration. It returns true whenever the
            // installation is migrated and a revert message exists, even if this server's config
            // did not allow an uninstall.
            if (await RevertMigrationIfNeeded(stoppingToken))
            {
                return;
            }

            NetworkDiscoveryMigration? migration = await GetMigration(stoppingToken);

            // A null result from the repository means there is no pending migration, so nothing
            // further runs this pass.
            if (migration == null)
            {
                _logger.LogInformation("No migration should be started");
                return;
            }
            _logger.LogInformation("Migration found: {Migration}", migration);
            NetworkDiscoveryMigrationPrerequisitesResult prerequisites =
                    await _migrateToNetworkDiscoveryPrerequisitehecks.CheckPrerequisites(installation, stoppingToken);
            if (!prerequisites.Success)
            {
                // On a prerequisite failure, StartMigration is skipped, so Started stays unset.
                // EndMigration still marks the record Error and calls Stop on read-only mode, even
                // though Start was not called in this pass.
                await EndMigration(FluentResults.Result.Fail("Prerequisites failure"), migration, stoppingToken);
                return;
            }
            await StartMigration(migration, stoppingToken);

            // Read-only mode is entered only after the record is saved as Started and before
            // anything is installed.
            await _onPremInstallationReadOnlyMode.Start(stoppingToken);

            var installationResult = await InstallNetworkDiscovery(migration, stoppingToken);

            if (installationResult.IsSuccess)
            {
                var verifyResult = await _migrateToNetworkDiscoveryVerifier.VerifyMigration(stoppingToken);
                // The verification result replaces the install result, so EndMigration records
                // Success only if both steps succeeded.
                installationResult = verifyResult;

                if (!installationResult.IsSuccess)
                {
                    _logger.LogError("Migration verification failed: {Errors}", installationResult.Errors);
                    await UninstallNetworkDiscovery(stoppingToken);
                }
            }
            else
            {
                // A failed install is rolled back by uninstalling. The registry lookup in
                // UninstallNetworkDiscovery makes this a no-op when nothing was installed.
                await UninstallNetworkDiscovery(stoppingToken);
            }

            await EndMigration(installationResult, migration, stoppingToken);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "An error occurred during the migration process.");
        }
    }

    private async Task StartMigration(NetworkDiscoveryMigration migration, CancellationToken stoppingToken)
    {
        _logger.LogInformation("Starting migration to {MiletraNetworkDiscovery}.",
            Constants.MiletraNetworkDiscovery);

        migration.Status = "Started";

        // Timestamps in this class all come from GetDatabaseDateTime. This keeps Started, Ended
        // and the server config time on the same clock.
        migration.Started = _dateTimeService.GetDatabaseDateTime();

        await _networkDiscoveryMigrationRepository.UpdateAsync(migration, stoppingToken);
    }

    /// <summary>
    /// Finishes a revert globally only when the config repository reports no server still migrated.
    /// In that case the revert cloud message is marked ended and read-only mode is stopped with
    /// false. Otherwise the message is left in its Started state and read-only mode stays on.
    /// </summary>
    private async Task CheckGlobalMigrationModeReset(CloudMessage revertCloudMessage, CancellationToken stoppingToken)
    {
        if (await _migrateToNetworkDiscoveryConfigRepository.AnyServerStillMigrated(stoppingToken))
        {
            _logger.LogInformation("There are still servers in migration mode, not disabling global migration mode.");
            return;
        }

        await _cloudMessageRepository.Ended(revertCloudMessage, stoppingToken);
        await _onPremInstallationReadOnlyMode.Stop(stoppingToken, false);
        _logger.LogInformation("Migration to {MiletraNetworkDiscovery} reverted successfully.", Constants.MiletraNetworkDiscovery);
    }

    private async Task<NetworkDiscoveryMigration?> GetMigration(CancellationToken stoppingToken)
    {
        NetworkDiscoveryMigration? migration =
            await _networkDiscoveryMigrationRepository.GetNewMigrationGetAsync(stoppingToken);
        return migration;
    }

    /// <summary>
    /// Records the outcome of the version lookup on the migration record and saves it in either
    /// case. On failure it stamps Ended and Error. On success it stores the installed on-premise
    /// version and the target network discovery version. It returns whether the lookup succeeded.
    /// </summary>
    private async Task<bool> UpdateNetworkDiscovery(NetworkDiscoveryMigration migration,
        Result<AutoUpdateVersion> getNewestItVersionAsync, CancellationToken stoppingToken)
    {
        if (((ResultBase)getNewestItVersionAsync).IsFailed)
        {
            migration.Ended = _dateTimeService.GetDatabaseDateTime();

            migration.Status = "Error";
        }

        // Success and failure are tested separately, but a FluentResults result is exactly one of
        // the two, so only one branch runs.
        if (((ResultBase)getNewestItVersionAsync).IsSuccess)
        {
            migration.OnPremVersion = _miletraInstallationInformationProvider.GetInstalledMiletraInfo().GetVersion();
            migration.NetworkDiscoveryVersion = getNewestItVersionAsync.Value.Version;
        }

        await _networkDiscoveryMigrationRepository.UpdateAsync(migration, stoppingToken);

        return ((ResultBase)getNewestItVersionAsync).IsSuccess;
    }

    /// <summary>
    /// Fetches the newest network discovery version, records it through UpdateNetworkDiscovery,
    /// then hands that version to the installer. If the fetch fails, a failed Result is returned
    /// without calling the installer. The caller then uninstalls and ends the migration as Error.
    /// </summary>
    private async Task<Result> InstallNetworkDiscovery(NetworkDiscoveryMigration migration,
        CancellationToken stoppingToken)
    {
        _logger.LogInformation("Fetch latest version of {MiletraNetworkDiscovery}.",
            Constants.MiletraNetworkDiscovery);

        Result<AutoUpdateVersion> getNewestItVersionAsync =
            await _checkForNewVersion.GetNewestItVersionAsync(stoppingToken);

        bool fetchedSuccess = await UpdateNetworkDiscovery(migration, getNewestItVersionAsync, stoppingToken);

        if (!fetchedSuccess)
        {
            string message = $"Failed to fetch the newest version of {Constants.MiletraNetworkDiscovery}.";
            _logger.LogError(message);
            return Result.Fail(message);
        }

        // The installer's Result is passed back unchanged and becomes the input that verification
        // may replace.
        Result installNetworkDiscoveryResult = await _networkDiscoveryInstaller.InstallNetworkDiscovery(migration,
            getNewestItVersionAsync.Value, stoppingToken);

        return installNetworkDiscoveryResult;
    }

    /// <summary>
    /// Writes the final status and Ended time. On failure it stops read-only mode with true and
    /// returns. On success it stamps this server's MigrateToNetworkDiscovery time in the config.
    /// </summary>
    private async Task EndMigration(Result result, NetworkDiscoveryMigration migration, CancellationToken stoppingToken)
    {
        migration.Ended = _dateTimeService.GetDatabaseDateTime();
        migration.Status = ((ResultBase)result).IsSuccess ? "Success" : "Error";

        await _networkDiscoveryMigrationRepository.UpdateAsync(migration, stoppingToken);

        if (((ResultBase)result).IsFailed)
        {
            _logger.LogError("Migration failed.");
            _logger.LogError("Migration errors: {Errors}", ((ResultBase)result).Errors);
            await _onPremInstallationReadOnlyMode.Stop(stoppingToken, true);
            return;
        }

        // The lowercased machine name is the key for server config here and in
        // RevertMigrationIfNeeded. Both places must derive it the same way to find the same row.
        var machineName = Environment.MachineName.ToLowerInvariant();

        var config = await _migrateToNetworkDiscoveryConfigRepository.GetServerConfigAsync(machineName, stoppingToken);
        // The timestamp is set only if it is empty, so a repeat success keeps the first migration
        // time. A missing config row is silently skipped.
        if (config != null && !config.MigrateToNetworkDiscovery.HasValue)
        {
            _logger.LogInformation("Setting migration time for '{MachineName}'", machineName);
            config.MigrateToNetworkDiscovery = _dateTimeService.GetDatabaseDateTime();
            await _migrateToNetworkDiscoveryConfigRepository.UpdateServerConfigAsync(config, stoppingToken);
        }

        _logger.LogInformation("Migration completed successfully.");
    }

    /// <summary>
    /// Handles a revert request when the installation is already migrated. The revert message is
    /// marked Started as soon as it is found. Returning true stops RunMigrationProcess from
    /// starting a new migration in the same pass.
    /// </summary>
    private async Task<bool> RevertMigrationIfNeeded(CancellationToken stoppingToken)
    {
        bool migrationDetected = false;
        var isMigrated = await _onPremInstallationReadOnlyMode.IsMigrated(stoppingToken);
        if (isMigrated)
        {
            CloudMessage? revertCloudMessage = await _cloudMessageRepository.GetRevertMigration(stoppingToken);

            if (revertCloudMessage != null)
            {
                _logger.LogInformation("Revert message found: {RevertMigration}", revertCloudMessage);
                migrationDetected = true;
                await _cloudMessageRepository.Started(revertCloudMessage, stoppingToken);
                string machineName = Environment.MachineName.ToLowerInvariant();
                var serverConfig = await _migrateToNetworkDiscoveryConfigRepository.GetServerConfigAsync(machineName, stoppingToken);
                // Only a server whose config carries a migration time is uninstalled and reset.
                // Otherwise the message stays Started and nothing else changes, yet the method
                // still returns true.
                if (serverConfig != null && serverConfig.MigrateToNetworkDiscovery.HasValue)
                {
                    await UninstallNetworkDiscovery(stoppingToken);
                    // The cleared timestamp is saved before the global check runs, so that check
                    // queries the config repository after this server's change.
                    serverConfig.MigrateToNetworkDiscovery = null;
                    await _migrateToNetworkDiscoveryConfigRepository.UpdateServerConfigAsync(serverConfig, stoppingToken);
                    _logger.LogInformation("Reverted migration to {MiletraNetworkDiscovery} for {MachineName}.",
                        Constants.MiletraNetworkDiscovery, machineName);
                    await CheckGlobalMigrationModeReset(revertCloudMessage, stoppingToken);
                    // Runs after the global check, so the restart happens whether or not global
                    // read-only mode was stopped.
                    await _onPremInstallationReadOnlyMode.RestartServiceAndWebsite();

                }
            }
        }
        else
        {
            _logger.LogInformation("Not migrated yet.");
        }

        return migrationDetected;
    }

    /// <summary>
    /// Looks up the uninstall command in the registry and runs it through the installer. A null or
    /// empty value only logs that network discovery was not found, and the caller carries on.
    /// </summary>
    private async Task UninstallNetworkDiscovery(CancellationToken stoppingToken)
    {
        string? uninstallString = _registryMethods.GetNetworkDiscoveryUninstallString();
        if (!string.IsNullOrEmpty(uninstallString))
        {
            uninstallString = uninstallString.Replace("\"", string.Empty);
            _logger.LogInformation("Uninstalling {MiletraNetworkDiscovery}.",
                Constants.MiletraNetworkDiscovery);
            await _networkDiscoveryInstaller.UninstallNetworkDiscovery(uninstallString, stoppingToken);
        }
        else
        {
            _logger.LogInformation("{MiletraNetworkDiscovery} not found.",
                Constants.MiletraNetworkDiscovery);
        }
    }
}
