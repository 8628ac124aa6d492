/*
 * Updates an installed Miletra system to a requested version and rolls it back if the installer
 * fails. The request is checked first, and the database rollback permission is written onto the
 * shared StartUpdateInformation. Newer self-update and auto-update components are installed before
 * anything is stopped. Then the IIS site and services are stopped, files (and, when allowed, the
 * database) are backed up, processes are stopped and the checksum-verified installer runs. A
 * failed install triggers Rollback, which reads DatabaseRollbackAllowed and DatabaseBackupFile
 * from the same request object. Services are restarted in reverse order in a finally block, unless
 * the installer is still running.
 */
using System.IO.Abstractions;
using FluentResults;
using Miletra.OnPremise.AutoUpdate.BL.Rollback;
using Miletra.OnPremise.AutoUpdate.BL.Update;
using Miletra.OnPremise.AutoUpdate.Configuration.Options;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.IBL.Backup;
using Miletra.OnPremise.AutoUpdate.IBL.Update;
using Miletra.OnPremise.AutoUpdate.Shared.Backup;
using Miletra.OnPremise.AutoUpdate.Shared.FileVerification;
using Miletra.OnPremise.AutoUpdate.Shared.ServiceControl;
using Miletra.OnPremise.AutoUpdate.Utilities;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Miletra.OnPremise.AutoUpdate.BL;

/// <summary>
/// All dependencies are injected. The three option monitors are read through CurrentValue at each
/// use, so a configuration change takes effect on the next access and not only at construction.
/// </summary>
public class AutoUpdateManager : IAutoUpdateManager
{
    private readonly IBackupService backupService;
    private readonly ILogger<AutoUpdateManager> logger;
    private readonly IServiceControllerProvider serviceControllerProvider;
    private readonly IIisServiceControllerProvider iisServiceControllerProvider;
    private readonly IMiletraUpdater miletraUpdater;
    private readonly IMiletraInstallationInformationProvider miletraInstallationInformationProvider;
    private readonly IOptionsMonitor<DownloadOptions> downloadOptions;
    private readonly IOptionsMonitor<DevelopmentOptions> developmentOptions;
    private readonly IOptionsMonitor<BackupOptions> backupOptions;
    private readonly IFileSystem fileSystem;
    private readonly IAutoUpdateHistoryManager autoUpdateHistoryManager;
    private readonly IRollbackManager rollbackManager;
    private readonly IDbBackupService dbBackupService;
    private readonly IDatabaseMethods databaseMethods;
    private readonly ISelfUpdateUpdater selfUpdateUpdater;
    private readonly IFileVerifier fileVerifier;
    private readonly IExecuteSelfUpdate executeSelfUpdate;
    private readonly ICheckDiskSpaceForUpdate checkDiskSpaceForUpdate;
    private readonly IFileLockHandler fileLockHandler;

    /// <summary>
    /// Only stores the dependencies; no work happens until a public method is called.
    /// </summary>
    public AutoUpdateManager(IBackupService backupService, ILogger<AutoUpdateManager> logger, IServiceControllerProvider serviceControllerProvider, IIisServiceControllerProvider iisServiceControllerProvider, IMiletraUpdater miletraUpdater, IMiletraInstallationInformationProvider miletraInstallationInformationProvider, IOptionsMonitor<DownloadOptions> downloadOptions, IOptionsMonitor<DevelopmentOptions> developmentOptions, IOptionsMonitor<BackupOptions> backupOptions, IFileSystem fileSystem, IAutoUpdateHistoryManager autoUpdateHistoryManager, IRollbackManager rollbackManager, IDbBackupService dbBackupService, IDatabaseMethods databaseMethods, ISelfUpdateUpdater selfUpdateUpdater, IFileVerifier fileVerifier, IExecuteSelfUpdate executeSelfUpdate, ICheckDiskSpaceForUpdate checkDiskSpaceForUpdate, IFileLockHandler fileLockHandler)
    {
        this.backupService = backupService;
        this.logger = logger;
        this.serviceControllerProvider = serviceControllerProvider;
        this.iisServiceControllerProvider = iisServiceControllerProvider;
        this.miletraUpdater = miletraUpdater;
        this.miletraInstallationInformationProvider = miletraInstallationInformationProvider;
        this.downloadOptions = downloadOptions;
        this.developmentOptions = developmentOptions;
        this.backupOptions = backupOptions;
        this.fileSystem = fileSystem;
        this.autoUpdateHistoryManager = autoUpdateHistoryManager;
        this.rollbackManager = rollbackManager;
        this.dbBackupService = dbBackupService;
        this.databaseMethods = databaseMethods;
        this.selfUpdateUpdater = selfUpdateUpdater;
        this.fileVerifier = fileVerifier;
        this.executeSelfUpdate = executeSelfUpdate;
        this.checkDiskSpaceForUpdate = checkDiskSpaceForUpdate;
        this.fileLockHandler = fileLockHandler;
    }

    /// <summary>
    /// Returns the target version on success and Ok without a value when cancelled. Otherwise it
    /// returns a failure whose messages describe the step that stopped it. isPrimary limits
    /// database checks, backup and restore to the primary node.
    /// </summary>
    public async Task<Result<Version>> UpdateAllToVersion(StartUpdateInformation startUpdateInformation, bool isPrimary, CancellationToken cancellationToken)
    {
        // Rejecting here returns before any service is touched, so the finally block below never
        // runs for an invalid request.
        if (IsUpdateInformationInvalid(startUpdateInformation))
        {
            return Result.Fail("Update information is not valid.");
        }

        var newVersion = startUpdateInformation.AutoUpdateVersion?.Version;

        // Besides reading the installation, this sets
        // startUpdateInformation.DatabaseRollbackAllowed, which TakeBackup and Rollback read later
        // through TakeDatabaseBackup.
        var miletraInstallation = GetMiletraInstallationWithDatabasePermissions(startUpdateInformation, isPrimary);

        logger.LogInformation("Starting update {currentVersion} to {newVersion}", miletraInstallation.GetVersion(), newVersion);

        // The self-update and auto-update components are replaced while every service is still
        // running; a failure here returns before anything is stopped.
        var updatePrerequisitesResult = await HandleUpdatePrerequisites(startUpdateInformation, miletraInstallation, cancellationToken);
        // Cancellation is checked before the failure, so a cancelled run reports Ok even if the
        // prerequisites failed.
        if (cancellationToken.IsCancellationRequested)
        {
            return Result.Ok();
        }

        if (updatePrerequisitesResult.IsFailed)
        {
            return Result.Fail($"Failed to update self-update: {string.Join(",", updatePrerequisitesResult.Reasons.Select(a => a.Message))}");
        }

        // Materialised once, because the same list is stopped now and started again, reversed, in
        // the finally block.
        var services = miletraInstallationInformationProvider.GetServicesForInstallation(miletraInstallation).ToArray();
        // Starts false so that every exit path, including exceptions, restarts the services; only
        // an InstallerStillRunningError sets it.
        var installerStillRunning = false;

        // Every branch of the try assigns result before returning, and the catch assigns it too,
        // so the return after the finally block always has a value.
        Result<Version>? result = null;

        try
        {
            // Only services registered at this moment are kept. RollbackUpdate later passes this
            // list to CheckAllServicesRegistered to detect services that disappeared during the
            // install.
            var serviceNamesToStop = services.Where(this.ExistsService).ToArray();
            // The IIS website is stopped before the Windows services; the result of its Stop call
            // is not inspected.
            if (miletraInstallation.WebsiteInstallationMode == WebsiteInstallationMode.IIS)
            {
                logger.LogInformation("Stopping IIS Website");
                await this.StopMiletraIisWebsite(cancellationToken);
            }
            logger.LogInformation("Stopping services");
            var stopServicesResult = await this.StopServicesAsync(services, cancellationToken);
            // Returning from inside the try still runs the finally block, so a cancelled run
            // restarts the services it just stopped.
            if (cancellationToken.IsCancellationRequested)
            {
                result = Result.Ok();
                return result;
            }

            if (stopServicesResult.IsFailed)
            {
                result = Result.Fail($"Failed to stop services: {string.Join(",", stopServicesResult.Reasons.Select(a => a.Message))}");
                return result;
            }

            logger.LogInformation("Taking backup");
            // Checks disk space, copies the installation folder and may back up the database. Any
            // failure ends the update before the installer runs, and the finally block still
            // restarts the services.
            var backupResult = this.TakeBackup(startUpdateInformation, isPrimary, miletraInstallation);
            if (!backupResult.IsSuccess)
            {
                logger.LogError("Failed to take backup. {Reasons}", backupResult.Reasons);
                result = Result.Fail("Failed to take backup.");
                return result;
            }

            // The LocalDb service, stopped above with the others, is started again before the
            // installer runs; StartServiceAndRetry skips it if it is unregistered or already
            // running.
            if (miletraInstallation.IsLocalDb)
            {
                await this.StartServiceAndRetry("miletraLocalDbService", cancellationToken);
            }

            // Processes reported by the file lock handler for this installation are stopped; a
            // failure aborts before the installer is launched.
            var stopProcesses = await this.fileLockHandler.StopProcesses(miletraInstallation);
            if (stopProcesses.IsFailed)
            {
                result = Result.Fail("Failed to stop processes.");
                return result;
            }
            // serviceNamesToStop (registered services only) goes in as the services argument and
            // is used there only for the post-rollback registration check.
            var updateResult = await this.UpdateMiletraAndSelfUpdate(startUpdateInformation, isPrimary, cancellationToken, backupResult,
                    miletraInstallation, serviceNamesToStop, newVersion);
            // Read before the result is built so the finally block can see it; a still-running
            // installer must not have its services restarted underneath it.
            installerStillRunning = updateResult.HasError<InstallerStillRunningError>();
            // Any non-failed result is replaced by the parsed target version, e.g. Version "5.2.1"
            // becomes new Version(5, 2, 1). A string that Version cannot parse throws, and the
            // catch below turns that into a failure.
            result = updateResult.IsFailed
                ? updateResult
                : Result.Ok(new Version(startUpdateInformation.AutoUpdateVersion!.Version!));
            return result;
        }
        catch (Exception e)
        {
            // Any exception from the steps above becomes a failure carrying only the exception
            // message; the finally block still runs afterwards.
            logger.LogError(e, "An error occurred while trying to update");
            result = Result.Fail(e.Message);
        }
        finally
        {
            // Runs after success, failure, cancellation and exceptions alike; the only exception
            // is a still-running installer, in which case services stay stopped.
            if (!installerStillRunning)
                await this.StartSericesAsync(miletraInstallation, services, newVersion, cancellationToken);
            else
                logger.LogError("Not restarting the services, because the installer is still running.");
        }

        // Reached only through the catch block, which always assigns result.
        return result!;
    }

    /// <summary>
    /// The self-update component is handled first because the auto-update component is then
    /// replaced by launching the self-update executable. Returns Ok when there is nothing to do,
    /// and also when cancelled.
    /// </summary>
    private async Task<Result> HandleUpdatePrerequisites(StartUpdateInformation startUpdateInformation, MiletraInstallation miletraInstallation, CancellationToken cancellationToken)
    {
        try
        {
            var subcomponents = startUpdateInformation.AutoUpdateVersion?.Subcomponents;
            // A missing or empty subcomponent list means neither component changes.
            if (subcomponents is null or { Count: <= 0 })
                return Result.Ok();

            // Component names are compared exactly and case-sensitively, and only the first match
            // is used.
            var selfUpdate = subcomponents.FirstOrDefault(a => a.Component == "selfupdate");
            // IsNewVersionHigher returns true when the installed version is unknown (null), so an
            // installation without a recorded SelfUpdateVersion always receives the bundled one.
            if (selfUpdate != null && IsNewVersionHigher(miletraInstallation.SelfUpdateVersion, selfUpdate.Version))
            {
                // The absolute path of the installed SelfUpdate component is the first argument to
                // selfUpdateUpdater.Update.
                var backupPath =
                    miletraInstallation.GetPath(fileSystem, MiletraComponent.SelfUpdate, PathType.Absolute);
                var selfUpdateDownloadFolder = this.downloadOptions.CurrentValue.DownloadFolder;
                var downloadPath = this.fileSystem.Path.Combine(selfUpdateDownloadFolder, selfUpdate.FileName);
                var checksumVerified =
                    await this.fileVerifier.VerifyChecksum(downloadPath, selfUpdate.Hash);

                // A verifier failure and a false result are treated the same, so an unverifiable
                // download never replaces the installed component.
                if (checksumVerified.IsFailed || checksumVerified.Value == false)
                {
                    return Result.Fail("Failed to verify checksum of self-update.");
                }

                var updateSelfUpdateResult = await selfUpdateUpdater.Update(backupPath, downloadPath, selfUpdate.Hash);
                if (updateSelfUpdateResult.IsFailed)
                    return updateSelfUpdateResult;
            }

            // The auto-update check runs even when the self-update component was absent or not
            // newer.
            var autoUpdate = subcomponents.FirstOrDefault(a => a.Component == "autoupdate");
            if (autoUpdate == null)
                return Result.Ok();

            // An equal or lower version, or a version comparison that failed, leaves the
            // auto-update untouched.
            if (!IsNewVersionHigher(miletraInstallation.AutoUpdateVersion, autoUpdate.Version))
                return Result.Ok();

            var sourcePath = miletraInstallation.GetPath(fileSystem, MiletraComponent.AutoUpdate, PathType.Absolute);
            var downloadFolder = this.downloadOptions.CurrentValue.DownloadFolder;
            var source = fileSystem.Path.Combine(downloadFolder, autoUpdate.FileName);
            // The auto-update backup goes to TargetDirectory/AutoUpdate, separate from the Miletra
            // backup that TakeBackup writes to TargetDirectory/Miletra.
            var autoUpdateBackupLocation = fileSystem.Path.Combine(this.backupOptions.CurrentValue.TargetDirectory, "AutoUpdate");

            // The service name, backup folder, installed folder, downloaded file, self-update
            // executable and hash all go to executeSelfUpdate in a single parameter object.
            var selfUpdateParameters = new SelfUpdateParameters
            {
                Service = "miletraautoupdate",
                BackupLocation = autoUpdateBackupLocation,
                Destination = sourcePath,
                Source = source,
                SelfUpdateExecutablePath =
                    miletraInstallation.GetExecutablePath(fileSystem, MiletraComponent.SelfUpdate, PathType.Absolute),
                Hash = autoUpdate.Hash
            };

            // Its result is passed through unchanged, so a failure here stops UpdateAllToVersion
            // before any service is touched.
            var result = await this.executeSelfUpdate.StartUpdate(selfUpdateParameters, cancellationToken);
            return result;
        }
        catch (OperationCanceledException)
        {
            return Result.Ok();
        }
        catch (Exception exception)
        {
            logger.LogError(exception, "An unexpected exception occurred while updating the auto-update.");
            return Result.Fail("Failed to update auto-update.");
        }
    }

    /// <summary>
    /// Rollback is allowed only on the primary node. Thanks to &amp;&amp;, the database
    /// prerequisite check is skipped entirely on other nodes, and the flag is then false.
    /// </summary>
    private MiletraInstallation GetMiletraInstallationWithDatabasePermissions(StartUpdateInformation startUpdateInformation, bool isPrimary)
    {
        var miletraInstallation = miletraInstallationInformationProvider.GetInstalledMiletraInfo();

        var rollbackAllowed = isPrimary && this.databaseMethods.CheckDatabaseRollbackAndSpaceCheckPrerequisites(new SqlConnectionStringBuilder(miletraInstallation.ConnectionString));
        // Written onto the shared request object, which later steps read instead of repeating the
        // check.
        startUpdateInformation.DatabaseRollbackAllowed = rollbackAllowed;
        return miletraInstallation;
    }

    /// <summary>
    /// Stops each registered service in the given order and silently skips unregistered ones.
    /// Results are merged, so one failed stop fails the whole call while every stop is still
    /// attempted; an empty list yields Ok.
    /// </summary>
    private async Task<Result> StopServicesAsync(IEnumerable<string> serviceNames, CancellationToken cancellationToken)
    {
        var results = new List<Result>();

        foreach (var serviceName in serviceNames)
        {
            var service = this.serviceControllerProvider.GetService(serviceName);

            if (service is not null)
            {
                var result = await service.Stop(cancellationToken);
                results.Add(result);
            }
        }

        var mergedResult = Result.Merge(results.ToArray());
        return mergedResult;
    }

#pragma warning disable S2325
    /// <summary>
    /// Used as a method group in the filter that builds serviceNamesToStop.
    /// </summary>
    private bool ExistsService(string serviceName) => this.serviceControllerProvider.GetService(serviceName) is not null;
#pragma warning restore S2325

    /// <summary>
    /// The inverse of ExistsService, used by CheckAllServicesRegistered.
    /// </summary>
    private bool MissingService(string serviceName) => this.serviceControllerProvider.GetService(serviceName) is null;

    /// <summary>
    /// For example, services ["a", "b"] with "b" no longer registered yields a failure naming "b"
    /// and telling the user to repair the installation with the installer.
    /// </summary>
    private Result CheckAllServicesRegistered(string[] services)
    {
        var missingServices = services.Where(this.MissingService).ToArray();

        if (missingServices.Length == 0)
        {
            return Result.Ok();
        }

        this.logger.LogError("These services are no longer registered: {MissingServices}", missingServices);
        return Result.Fail("These services are no longer registered: " + string.Join(", ", missingServices) +
                           ". Run the Miletra installer to repair the installation.");
    }

    /// <summary>
    /// Joins reason messages with a bare comma, e.g. "disk full,access denied".
    /// </summary>
    private static string Reasons(IResultBase result) => string.Join(",", result.Reasons.Select(a => a.Message));

    /// <summary>
    /// The same three conditions decide both whether TakeBackup backs up the database and whether
    /// Rollback restores it, so a restore is attempted only when a backup was taken under the same
    /// inputs.
    /// </summary>
    private static bool TakeDatabaseBackup(bool isPrimary, MiletraInstallation miletraInstallation, StartUpdateInformation startUpdateInformation) => isPrimary && startUpdateInformation.DatabaseRollbackAllowed && IsDatabaseBackupRequired(miletraInstallation, startUpdateInformation);

    private static bool IsDatabaseBackupRequired(MiletraInstallation miletraInstallation, StartUpdateInformation startUpdateInformation) =>
        IsDatabaseBackupRequired(miletraInstallation.IsLocalDb, startUpdateInformation.CurrentSchemaVersion, startUpdateInformation.NewSchemaVersion);

    /// <summary>
    /// Schema versions are compared as exact strings: "41" and "42" on a non-LocalDb installation
    /// need a backup, two nulls do not, and LocalDb installations never do.
    /// </summary>
    internal static bool IsDatabaseBackupRequired(bool isLocalDb, string? currentSchemaVersion, string? newSchemaVersion) => !isLocalDb && currentSchemaVersion != newSchemaVersion;

    /// <summary>
    /// The website is looked up by a fixed name; if IIS does not report it, nothing happens, and
    /// the Stop result is discarded.
    /// </summary>
    private async Task StopMiletraIisWebsite(CancellationToken cancellationToken)
    {
        var miletraWebSite = this.iisServiceControllerProvider.GetService("Miletra Web Site");

        if (miletraWebSite is not null)
        {
            await miletraWebSite.Stop(cancellationToken);
        }
    }

    /// <summary>
    /// Mirrors StopMiletraIisWebsite: a missing site is skipped and the Start result is discarded.
    /// </summary>
    private async Task StartMiletraIisWebsite(CancellationToken cancellationToken)
    {
        var miletraWebSite = this.iisServiceControllerProvider.GetService("Miletra Web Site");

        if (miletraWebSite is not null)
        {
            await miletraWebSite.Start(cancellationToken);
        }
    }

    /// <summary>
    /// Stops everything again, since a failed installer may have started services. Failed stops
    /// only produce a warning, and the rollback proceeds anyway. Services and the site are
    /// restarted here only when both rollbacks succeed; otherwise they stay stopped here.
    /// </summary>
    public async Task<Result> Rollback(bool isPrimary, StartUpdateInformation startUpdateInfo, MiletraInstallation miletraInstallation, CancellationToken stoppingToken)
    {
        try
        {
            var services = miletraInstallationInformationProvider.GetServicesForInstallation(miletraInstallation).ToArray();

            if (miletraInstallation.WebsiteInstallationMode == WebsiteInstallationMode.IIS)
            {
                await this.StopMiletraIisWebsite(stoppingToken);
            }

            var stopServicesResult = await this.StopServicesAsync(services, stoppingToken);
            if (stopServicesResult.IsFailed)
            {
                logger.LogWarning("Rolling back while not every service stopped. {Reasons}", stopServicesResult.Reasons);
            }

            // The folder rollback is always attempted, and the database restore runs regardless of
            // its outcome.
            var folderRollbackResult = this.rollbackManager.RollbackFolder(miletraInstallation);
            // Defaults to Ok so a skipped database restore counts as success in the checks below.
            var databaseRollbackResult = Result.Ok();
            if (TakeDatabaseBackup(isPrimary, miletraInstallation, startUpdateInfo))
            {
                // Uses the backup file path that TakeBackup stored on the request; a null
                // connection string is passed as empty.
                databaseRollbackResult = this.rollbackManager.RollbackDatabase(new SqlConnectionStringBuilder(miletraInstallation.ConnectionString ?? string.Empty), startUpdateInfo.DatabaseBackupFile);
            }

            // When both fail, the messages of both are combined into one failure.
            if (folderRollbackResult.IsFailed && databaseRollbackResult.IsFailed)
            {
                return Result.Fail(folderRollbackResult.Reasons.Select(a => a.Message)
                    .Concat(databaseRollbackResult.Reasons.Select(a => a.Message)));
            }

            if (folderRollbackResult.IsFailed)
            {
                return folderRollbackResult;
            }

            // Merging keeps any successes reported by the folder rollback next to the database
            // error.
            if (databaseRollbackResult.IsFailed)
            {
                return Result.Merge(folderRollbackResult, databaseRollbackResult);
            }

            // Services start in the reverse of their stop order, followed by the IIS site.
            await this.StartServicesAsync(Enumerable.Reverse(services), stoppingToken);

            if (miletraInstallation.WebsiteInstallationMode == WebsiteInstallationMode.IIS)
            {
                await this.StartMiletraIisWebsite(stoppingToken);
            }

            // The folder rollback's success messages are carried along so RollbackUpdate can add
            // them to the history entry.
            return Result.Ok().WithSuccesses(folderRollbackResult.Successes);
        }
        catch (Exception e)
        {
            logger.LogError(e, "An unexpected exception occurred while rolling back the update.");
            return Result.Fail("Could not rollback service.");
        }
    }

    /// <summary>
    /// Wraps Rollback with a history entry on success and a check that every originally registered
    /// service still exists. Exceptions become a failure carrying the message.
    /// </summary>
    private async Task<Result> RollbackUpdate(bool isPrimary, StartUpdateInformation startUpdateInfo, MiletraInstallation miletraInstallation, string[] services, CancellationToken stoppingToken)
    {
        // Log that we are rolling back
        logger.LogInformation("Starting rollback.");

        try
        {
            // Roll back the update using the RollbackManager
            var rollbackResult = await this.Rollback(isPrimary, startUpdateInfo, miletraInstallation, stoppingToken);
            if (rollbackResult.IsFailed) // Log error if rollback fails
            {
                logger.LogError("Rollback failed: {error}", rollbackResult.Reasons);
            }
            else
            {
                // With no success messages the text is the fixed sentence; otherwise the joined
                // messages are appended, e.g. "The auto-update rolled back the update. restored
                // 120 files".
                var resultString = rollbackResult.Successes.Count == 0 ? "The auto-update rolled back the update." : $"The auto-update rolled back the update. {Reasons(rollbackResult)}";
                // Written only for a successful rollback; a missing version is recorded as an
                // empty string.
                await autoUpdateHistoryManager.AddHistory("Reverted", startUpdateInfo?.AutoUpdateVersion?.Version ?? string.Empty, resultString, stoppingToken);
                logger.LogInformation("Rollback completed. {Reasons}", rollbackResult.Successes.Select(a => a.Message).ToArray());
            }

            // Runs whatever the rollback outcome, so a service lost during the install fails the
            // merged result even after a clean rollback.
            var serviceCheckResult = this.CheckAllServicesRegistered(services);

            // Merge the results of the rollback attempt together for further processing
            var result = Result.Merge(rollbackResult, serviceCheckResult);

            return result;
        }
        catch (Exception e)
        {
            // Log any exceptions that occur during rollback
            logger.LogError(e, "Exception during rollback");

            // Return a failure result with the exception message
            return Result.Fail($"Could not roll back the update: {e.Message}");
        }
    }

    /// <summary>
    /// A null installed version counts as older, so the update goes ahead. A comparison error is
    /// logged and counts as not higher, so the update is skipped.
    /// </summary>
    private bool IsNewVersionHigher(string? currentVersionString, string? newVersion)
    {
        if (currentVersionString == null)
        {
            return true;
        }

        var isNewVersionHigher = VersionUtils.IsNewVersionHigher(currentVersionString, newVersion);

        if (!isNewVersionHigher.IsSuccess)
        {
            logger.LogError("Failed to compare versions. {Reasons}", isNewVersionHigher.Reasons);
            return false;
        }

        return isNewVersionHigher.Value;
    }

    /// <summary>
    /// Starts services one after another, awaiting each one, including its possible retry, before
    /// moving to the next.
    /// </summary>
    private async Task StartServicesAsync(IEnumerable<string> serviceNames, CancellationToken cancellationToken)
    {
        foreach (var serviceName in serviceNames)
        {
            await this.StartServiceAndRetry(serviceName, cancellationToken);
        }
    }

    /// <summary>
    /// Does nothing for an unregistered or already running service. Otherwise it makes at most two
    /// start attempts back to back without a delay. A final failure is only logged, so callers
    /// never see it.
    /// </summary>
    private async Task StartServiceAndRetry(string serviceName, CancellationToken cancellationToken)
    {
        var serviceController = this.serviceControllerProvider.GetService(serviceName);

        if (serviceController is null)
        {
            logger.LogWarning("Not starting service '{ServiceName}', because it isn't registered.", serviceName);
            return;
        }

        if (serviceController.Status != ServiceStatus.Running)
        {
            var startResult = await serviceController.Start(cancellationToken);
            if (startResult.IsFailed)
            {
                // retry once
                startResult = await serviceController.Start(cancellationToken);
                if (startResult.IsFailed)
                {
                    logger.LogError("Failed to start service '{ServiceName}' after retry. Reasons: {Reasons}",
                        serviceName, startResult.Reasons);
                }
            }
        }
    }

    /// <summary>
    /// Order matters: services and the IIS site start first, then LocalDb is given time to come up,
    /// and only then is the "Restarting" history entry written.
    /// </summary>
    private async Task StartSericesAsync(MiletraInstallation miletraInstallation,
        string[] services, string? newVersion, CancellationToken cancellationToken)
    {
        await this.StartInstallationServicesAsync(miletraInstallation, services, cancellationToken);

        await this.WaitForLocalDbService(services, cancellationToken);

        await this.autoUpdateHistoryManager.AddHistory("Restarting", newVersion!, "Restarted services.", cancellationToken);
    }

    private async Task StartInstallationServicesAsync(MiletraInstallation miletraInstallation, string[] services, CancellationToken cancellationToken)
    {
        await this.StartServicesAsync(Enumerable.Reverse(services), cancellationToken);

        if (miletraInstallation.WebsiteInstallationMode == WebsiteInstallationMode.IIS)
        {
            await this.StartMiletraIisWebsite(cancellationToken);
        }
    }

    private async Task WaitForLocalDbService(string[] serviceNames, CancellationToken cancellationToken)
    {
        // Waits only when LocalDb is both in this installation's service list (exact,
        // case-sensitive match) and registered.
        if (!serviceNames.Any(a => string.Equals(a, "miletraLocalDbService")) ||
            this.serviceControllerProvider.GetService("miletraLocalDbService") is null)
        {
            return;
        }

        // Up to three polls 5000 ms apart, each after its delay, so at most about 15 seconds. If
        // the service never reports Running, the method just returns after logging.
        for (var retry = 0; retry < 3; retry++)
        {
            await Task.Delay(5000, cancellationToken);
            var sqlService = this.serviceControllerProvider.GetService("miletraLocalDbService");
            if (sqlService != null && sqlService.Status == ServiceStatus.Running)
            {
                logger.LogInformation("{MiletraLocalDbService} is running.", "miletraLocalDbService");
                return;
            }

            logger.LogInformation("Waiting for {MiletraLocalDbService} to have started.", "miletraLocalDbService");
        }
    }

    /// <summary>
    /// Verifies and runs the Miletra installer and decides between leaving a failed install in
    /// place, rolling back, or succeeding. A success returns Ok without a value, which
    /// UpdateAllToVersion replaces with the target version.
    /// </summary>
    private async Task<Result<Version>> UpdateMiletraAndSelfUpdate(StartUpdateInformation startUpdateInformation, bool isPrimary, CancellationToken cancellationToken, Result<string> backupResult, MiletraInstallation miletraInstallation, string[] services, string? newVersion)
    {
        // Returns Ok without a value when cancelled or when the backup did not succeed.
        if (cancellationToken.IsCancellationRequested || !backupResult.IsSuccess)
        {
            return Result.Ok();
        }

        logger.LogInformation("Starting update");

        // GetFullPath turns a relative download folder into an absolute path before it is handed
        // to the installer.
        var downloadMiletra = fileSystem.Path.GetFullPath(fileSystem.Path.Combine(downloadOptions.CurrentValue.DownloadFolder, startUpdateInformation.AutoUpdateVersion!.FileName));

        var checksumVerified = await this.fileVerifier.VerifyChecksum(downloadMiletra, startUpdateInformation.AutoUpdateVersion!.Hash);

        // Fails before the installer runs, so there is nothing to roll back.
        if (checksumVerified.IsFailed || checksumVerified.Value == false)
        {
            return Result.Fail("Failed to verify checksum of installer.");
        }

        var result = await miletraUpdater.Update(miletraInstallation, newVersion, downloadMiletra);

        // Checked first so that no rollback runs while the installer still owns the files. The
        // dedicated error type carries the situation back to UpdateAllToVersion, which then skips
        // the restart.
        if (result.HasError<InstallerStillRunningError>())
        {
            logger.LogError("Not rolling back, because the installer is still running.");
            return Result.Fail<Version>(new InstallerStillRunningError($"The update failed and could not be rolled back, and the services were not restarted: {string.Join(",", result.Reasons.Select(r => r.Message))}"));
        }

        // An installer that changed nothing is reported as a failure without a rollback, unless
        // the ForceRollback development option asks for one.
        if (result.HasError<InstallerChangedNothingError>() && !developmentOptions.CurrentValue.ForceRollback)
        {
            logger.LogError("Not rolling back, because the installer changed nothing.");
            return Result.Fail<Version>($"The update failed: {Reasons(result)}");
        }

        // ForceRollback rolls back even a successful install, and the method then returns a
        // failure.
        if (result.IsFailed || developmentOptions.CurrentValue.ForceRollback)
        {
            var rollBackResult = await this.RollbackUpdate(isPrimary, startUpdateInformation, miletraInstallation, services, cancellationToken);

            // The base message names the cause. A failed rollback appends its reasons after "did
            // not complete", and a successful one with messages appends those messages.
            var message = this.developmentOptions.CurrentValue.ForceRollback
                ? "The forced rollback was executed."
                : $"The update failed and a rollback was needed: {Reasons(result)}";

            if (rollBackResult.IsFailed)
            {
                message =
                    $"{message} The rollback did not complete: {Reasons(rollBackResult)}";
            }
            else if (rollBackResult.Successes.Count > 0)
            {
                message = $"{message} {Reasons(rollBackResult)}";
            }

            // Always a failure after a rollback, even a successful one, because the requested
            // version is not installed.
            return Result.Fail<Version>(message);
        }

        return Result.Ok();
    }

    /// <summary>
    /// Invalid when no version is given or ShouldUpdate is false.
    /// </summary>
    private static bool IsUpdateInformationInvalid(StartUpdateInformation startUpdateInformation)
        => startUpdateInformation.AutoUpdateVersion?.Version is null || startUpdateInformation.ShouldUpdate == false;

    /// <summary>
    /// Checks disk space first, then copies the installation folder, then backs up the database if
    /// allowed. On success it returns the folder backup's result and stores the database backup
    /// path on the request for Rollback.
    /// </summary>
    private Result TakeBackup(StartUpdateInformation startUpdateInformation, bool isPrimary, MiletraInstallation miletraInstallation)
    {
        try
        {
            var backupLocation = fileSystem.Path.Combine(this.backupOptions.CurrentValue.TargetDirectory, "Miletra");

            // The required space is computed from the installation; the shortfall from the out
            // parameter goes into the failure message.
            if (!this.checkDiskSpaceForUpdate.GetDiskSpaceRequiredForBackup(miletraInstallation)
                    .HasEnoughFreeDiskSpace(out var backupShortfall))
            {
                return Result.Fail(this.checkDiskSpaceForUpdate.CreateInsufficientDiskSpaceMessage(
                    "Insufficient disk space for backup.", backupShortfall));
            }
            
            var backupResult = this.backupService.TakeBackup(miletraInstallation.InstallLocation, backupLocation);

            if (backupResult.IsFailed)
            {
                return backupResult;
            }

            if (TakeDatabaseBackup(isPrimary, miletraInstallation, startUpdateInformation))
            {
                // The database backup runs only after the file backup succeeded; a failure is
                // converted from Result<string> to a plain Result.
                var databaseBackupPath = dbBackupService.TakeBackup(miletraInstallation.ConnectionString ?? string.Empty);

                if (databaseBackupPath.IsFailed)
                {
                    return databaseBackupPath.ToResult();
                }

                // Rollback reads this path later when it restores the database.
                startUpdateInformation.DatabaseBackupFile = databaseBackupPath.Value;
            }
            else if (isPrimary && IsDatabaseBackupRequired(miletraInstallation, startUpdateInformation))
            {
                logger.LogInformation("No database backup is taken: the login lacks the dbcreator role or the permission to back up the database, or the check failed.");
            }
            
            return backupResult;
        }
        catch (Exception e)
        {
            // Any exception becomes a failure carrying only its message, which UpdateAllToVersion
            // logs and turns into "Failed to take backup."
            logger.LogError(e, "An unexpected error occurred during the backup process");
            return Result.Fail(e.Message);
        }
    }
}
