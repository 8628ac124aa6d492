/*
 * Updates one installed component's service in a fixed sequence: check prerequisites, stop the
 * service, take a backup, run the installer, set the service environment variable, restart it,
 * and, for the final component, record the version in the registry. Each step returns a Result,
 * and the first failure ends the run. Failures after the installer starts go through UpdateFailed,
 * which restores the backup and restarts the previous version. The new version is parsed from the
 * installer filename, and the AgentMonitor and ItAgent types report success or failure through the
 * phone-home service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Miletra.FluentResults;
using Miletra.Config.Api.Client.Model;
using Miletra.Discovery.Common.Components;
using Miletra.Discovery.Common.PhoneHome;
using Miletra.Discovery.Common.Services.Common;
using Miletra.Discovery.Communication.CommunicationMessages;
using Miletra.Discovery.Update.Common;
using Miletra.Discovery.Update.Common.Backup;
using Miletra.Discovery.Update.Common.Cleanup;
using Miletra.Discovery.Update.Common.PhoneHome;
using Miletra.Discovery.Update.Common.Prerequisites;
using Microsoft.Extensions.Logging;
using NuGet.Versioning;
using Serilog.Context;

namespace Miletra.Discovery.Update.Common;

/// <inheritdoc />
public class ServiceUpdateManager : IServiceUpdateManager
{
    /// <summary>
    /// Copied into a list once, so the injected sequence is enumerated only at construction and
    /// every update iterates the same checks.
    /// </summary>
    private readonly ICollection<IUpdatePrerequisiteCheck> _prerequisites;
    private readonly IServiceControllerProvider _serviceControllerProvider;
    private readonly IBackupService _backupService;
    private readonly ICleanupService _cleanupService;
    private readonly IUpdateService _updateService;
    private readonly IRollbackService _rollbackService;
    private readonly IUpdateTriggerStateManager _updateTriggerStateManager;
    private readonly IPhoneHomeService _phoneHomeService;
    private readonly ILogger<ServiceUpdateManager> _logger;

    /// <summary> Create a new instance of the <see cref="ServiceUpdateManager" /> class. </summary>
    public ServiceUpdateManager(
        IEnumerable<IUpdatePrerequisiteCheck> prerequisiteChecks,
        IServiceControllerProvider serviceControllerProvider,
        IBackupService backupService,
        ICleanupService cleanupService,
        IUpdateService updateService,
        IRollbackService rollbackService,
        IUpdateTriggerStateManager updateTriggerStateManager,
        IPhoneHomeService phoneHomeService,
        ILogger<ServiceUpdateManager> logger)
    {
        _prerequisites = prerequisiteChecks.ToList();
        _serviceControllerProvider = serviceControllerProvider;
        _backupService = backupService;
        _cleanupService = cleanupService;
        _updateService = updateService;
        _rollbackService = rollbackService;
        _updateTriggerStateManager = updateTriggerStateManager;
        _phoneHomeService = phoneHomeService;
        _logger = logger;
    }

    /// <inheritdoc />
    public async Task<Result<SemanticVersion>> UpdateService(UpdateInfo updateInfo, bool isFinalComponent = false)
    {
        // Disposed when the method returns, so every log entry written during this update carries
        // the component name, including entries from the helpers it awaits.
        using var _ = LogContext.PushProperty(UpdateConstants.LoggingProperties.ComponentName,
            updateInfo.Component.ComponentName);

        var currentVersion = updateInfo.Component.ComponentVersion;
        // If the filename holds no parsable version, this is 0.0.0 and the update still goes ahead
        // with that value.
        var newVersion = GetVersionFromInstallerFilename(updateInfo.Source);

        _logger.LogInformation("[{Name}] Updating from {Old} to {New}...",
            updateInfo.Component.ComponentName, currentVersion, newVersion);

        // Every check runs and all failures are merged, so the caller sees each failed
        // prerequisite and not just the first; the service has not been touched yet.
        var prerequisitesResult = await CheckPrerequisites(updateInfo);
        if (prerequisitesResult.IsFailed)
        {
            _logger.LogWarning("Aborting update because prerequisites check failed with {ErrorMessages}...",
                prerequisitesResult);
            return prerequisitesResult;
        }

        // Looked up only after the prerequisites pass, so a missing controller fails the update
        // before anything is stopped.
        var serviceController = _serviceControllerProvider.GetService(updateInfo.Component.ComponentService);
        if (serviceController is null)
            return Result.Fail("No service controller with name: " + updateInfo.Component.ComponentService);

        _logger.LogDebug("Stopping service...");
        var stopServiceResult = await serviceController.Stop();
        if (stopServiceResult.IsFailed)
        {
            _logger.LogWarning("Failed to stop service: {Errors}...", stopServiceResult.Errors);
            return stopServiceResult;
        }

        _logger.LogInformation("Service stopped, running installer...");

        _logger.LogDebug("Creating backup...");
        // The backup is taken while the service is stopped; its Value is the backup file path that
        // a later rollback restores from.
        var backupResult = _backupService.TakeBackup(updateInfo.Component);
        if (backupResult.IsFailed)
        {
            _logger.LogDebug("Error taking backup: {Error}", backupResult.Errors);

            // Server can't take backup for now, so we will just start the service again
            var startAfterBackupFailure = await serviceController.Start();
            // The backup result is failed here, so the merged result is always failed; a failed
            // restart adds its own errors to it.
            return Result.Merge(backupResult.ToResult(), startAfterBackupFailure);
        }

        _logger.LogInformation("Backup created, prerequisites successful...");

        _logger.LogDebug("Running installer...");
        // The plist is changed before the installer runs, so if installing or starting fails,
        // UpdateFailed writes the previous version back.
        _updateService.UpdateVersionInPlist(newVersion, updateInfo.Component.ComponentService);
        // Don't set env variable if update failed
        var updateResult = _updateService.Update(updateInfo.Source, updateInfo.Component);

        // From here on the service is stopped and the installer may have changed files, so a
        // failure takes the rollback path and not a plain restart.
        if (updateResult.IsFailed)
        {
            var rollbackResult =
                await UpdateFailed(updateInfo, serviceController, backupResult.Value, updateResult);
            return rollbackResult;
        }

        _logger.LogInformation("Installer successfully ran...");

        _logger.LogDebug("Setting env. variable...");
        // Reached only when the installer succeeded, so a failed installation never gets the
        // variable.
        _updateService.SetEnvironmentVariableForService(updateInfo.Component);

        _logger.LogDebug("Starting service...");
        var startResult = await serviceController.Start();

        if (startResult.IsFailed)
        {
            var rollbackResult =
                await UpdateFailed(updateInfo, serviceController, backupResult.Value, startResult);

            return rollbackResult;
        }

        _logger.LogInformation(
            "Service {ServiceName} successfully started, update done!",
            serviceController.ServiceName);

        // Registry and backup cleanup run only after the new version has started.
        UpdateComplete(isFinalComponent, updateInfo.Component, newVersion);

        await SendUpdatePhoneHome(updateInfo.Component, newVersion);
        return Result.Ok(newVersion);
    }

    /// <summary>
    /// Acts only for the final component of a run. It writes the new version to the registry and,
    /// for ItAgent, clears old backups when the major or minor number rose. Example: 4.3.9 to 4.4.0
    /// has minor 4 &gt; 3, so cleanup runs; 4.4.0 to 4.4.1 does not.
    /// </summary>
    private void UpdateComplete(bool isFinalComponent, InstalledComponent component, SemanticVersion newVersion)
    {
        if (!isFinalComponent)
            return;

        _updateService.UpdateVersionInRegistry(newVersion);

        if (component.ComponentType == ComponentType.ItAgent)
        {
            var shouldClearOldBackups = newVersion.Major > component.ComponentVersion.Major ||
                                        newVersion.Minor > component.ComponentVersion.Minor;

            if (shouldClearOldBackups)
                _cleanupService.CleanupOldItAgentBackupFiles();
        }
    }

    /// <inheritdoc />
    public async Task<Result> CheckPrerequisites(UpdateInfo updateInfo)
    {
        // Starts as success, so an empty list of checks yields Ok; only failed results are merged
        // in.
        var allResults = Result.Ok();

        foreach (var prerequisite in _prerequisites)
        {
            // Checks are awaited one after another in list order, not concurrently.
            var result = await prerequisite.CheckPrerequisite(updateInfo);
            if (result.IsFailed)
                allResults = Result.Merge(allResults, result);
        }

        return allResults;
    }

    private SemanticVersion GetVersionFromInstallerFilename(string filename)
    {
        // Extract the semantic version from the filename
        // e.g. DiscoveryComponents_4.4.3+evaluation.zip
        var parts = filename.Split('_');
        // Only the segment after the first underscore is parsed. Example:
        // "DiscoveryComponents_4.4.3+evaluation.zip" splits into "DiscoveryComponents" and
        // "4.4.3+evaluation.zip", which parses as 4.4.3 with "evaluation.zip" as build metadata.
        if (parts.Length > 1 && SemanticVersion.TryParse(parts[1], out var version))
        {
            _logger.LogTrace("Version: {Version}, filename: {Filename}", version, filename);
            return version;
        }

        _logger.LogError("Version could not be extracted from filename. Filename {Filename}", filename);
        // Returns 0.0.0 instead of failing, so callers always get a version; only the error log
        // shows that parsing failed.
        return SemanticVersion.Parse("0.0.0");
    }

    /// <summary>
    /// Called after the service was stopped and a backup was taken. It reports the failure, removes
    /// the update flag file for some types, restores the previous plist version, rolls back from
    /// backupFilePath and restarts the service. Both callers pass a failed result, so every path
    /// returns a failed Result: the rollback error if rollback fails, otherwise updateResult, with
    /// start errors merged in when the restart fails.
    /// </summary>
    private async Task<Result> UpdateFailed(
        UpdateInfo updateInfo,
        IServiceController serviceController,
        string backupFilePath,
        Result updateResult)
    {
        var currentVersion = updateInfo.Component.ComponentVersion;
        _logger.LogWarning("New version of {Name} not running...",
            currentVersion);

        // If the OnStop has ran, but the OnStart fails
        if (updateInfo.Component.ComponentType is ComponentType.AgentMonitor or ComponentType.ItAgent)
        {
            // The reported version is parsed again from the installer filename, so it is the
            // version that failed; Error carries only the first error's message.
            await _phoneHomeService.SendPhoneHome(new PhoneHomeRequest()
            {
                EventType = PhoneHomeEventType.UpdateFailed.ToString(),
                InstallationId = updateInfo.Component.ComponentId,
                Version = GetVersionFromInstallerFilename(updateInfo.Source).ToString(),
                Error = updateResult.Errors.FirstOrDefault()?.Message ?? "Unknown error"
            });
        }

        // We do not want to run the prerequisites checks again, because the service has already been shutdown, and most prerequisites checks are not possible when the components are stopped.
        // In the worst case, the AgentMonitor will start it again
        if (updateInfo.Component.ComponentType is ComponentType.OnDemandChecker or ComponentType.ItAgent)
            _updateTriggerStateManager.RemoveUpdateFlagFile();

        // Remove the version of the installer from the plist, restore it to the version before of the update
        // The backup and the rollback will change this back to the value of the backup
        _updateService.UpdateVersionInPlist(currentVersion, updateInfo.Component.ComponentService);

        // If rollback fails, the service is left stopped, and the rollback error is returned in
        // place of the original update error.
        var revertToBackup = _rollbackService.Rollback(updateInfo.Component, backupFilePath);
        if (revertToBackup.IsFailed)
        {
            _logger.LogCritical("Rollback failed: {Errors}", revertToBackup.Errors);
            return revertToBackup;
        }

        // Starts the restored version; the original update error remains the main part of the
        // result.
        var serviceStartResult = await serviceController.Start();

        if (serviceStartResult.IsFailed)
        {
            _logger.LogWarning("Rollback success, but service could not start");
            return Result.Merge(updateResult, serviceStartResult);
        }

        _logger.LogInformation("Rollback success...");
        return updateResult;
    }

    private async Task SendUpdatePhoneHome(InstalledComponent component,
        SemanticVersion newVersion)
    {
        if (component.ComponentType is ComponentType.AgentMonitor or ComponentType.ItAgent)
        {
            // Awaited, so UpdateService returns its Ok result only after the success report has
            // been sent.
            await _phoneHomeService.SendPhoneHome(new PhoneHomeRequest()
            {
                EventType = PhoneHomeEventType.UpdatedAfterServiceRestart.ToString(),
                InstallationId = component.ComponentId,
                Version = newVersion.ToString()
            });
        }
    }
}
