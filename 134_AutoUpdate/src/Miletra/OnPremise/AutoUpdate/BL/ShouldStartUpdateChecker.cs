/*
 * Decides whether this machine should start installing an auto-update now, and which version it
 * would install. ShouldStartUpdate first picks a trigger. A stored continue flag comes first, then
 * a development option that skips the schedule, and otherwise the persisted config: whether
 * updates are enabled, whether a user triggered one, the allowed weekdays and a 50-minute window.
 * When there is a trigger, CheckShouldStartUpdateAsync picks the version to follow, compares it
 * with the installed version and the install history, then checks database and drive space. Errors
 * are returned as failed Results instead of thrown, and a space shortfall records an "Aborted"
 * history entry before declining.
 */
using FluentResults;
using Miletra.OnPremise.AutoUpdate.Configuration.Options;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.Enum;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.Utilities;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Miletra.OnPremise.AutoUpdate.BL
{
    /// <summary>
    /// Returns ShouldUpdate false with a success Result when the update is merely not due, and a
    /// failed Result only when a lookup or check throws or fails.
    /// </summary>
    public class ShouldStartUpdateChecker : IShouldStartUpdateChecker
    {
        private readonly Miletra.OnPremise.AutoUpdate.IBL.Update.IContinueUpdateFlag continueUpdateFlag;
        private readonly ILogger<ShouldStartUpdateChecker> logger;
        /// <summary>
        /// Read through CurrentValue on each call, so changes to the development options apply to
        /// the next check without rebuilding this object.
        /// </summary>
        private readonly IOptionsMonitor<DevelopmentOptions> developmentOptions;
        private readonly IMiletraInstallationInformationProvider installationInformationProvider;
        private readonly Miletra.OnPremise.AutoUpdate.IPersistence.IAutoUpdateVersionRepository autoUpdateVersionRepository;
        private readonly Miletra.OnPremise.AutoUpdate.IPersistence.IAutoUpdateConfigRepository autoUpdateConfigRepository;
        private readonly Miletra.OnPremise.AutoUpdate.IBL.IAutoUpdateHistoryManager autoUpdateHistoryManager;
        private readonly Miletra.OnPremise.AutoUpdate.IPersistence.ISystemConfigRepository systemConfigRepository;
        /// <summary>
        /// Supplies the database clock, which sets both the weekday and the time-window checks, so
        /// the schedule follows database time rather than this machine's clock.
        /// </summary>
        private readonly Miletra.OnPremise.AutoUpdate.IBL.Helper.IDateTimeService dateTimeService;
        private readonly Miletra.OnPremise.AutoUpdate.IBL.ICheckDiskSpaceForUpdate checkDiskSpaceForUpdate;
        private readonly Miletra.OnPremise.AutoUpdate.IBL.IVersionCleanup versionCleanup;
        private readonly Miletra.OnPremise.AutoUpdate.IBL.IDatabaseMethods databaseMethods;
        private readonly Miletra.OnPremise.AutoUpdate.IPersistence.IAutoUpdateFileRepository autoUpdateFileRepository;

        public ShouldStartUpdateChecker(Miletra.OnPremise.AutoUpdate.IBL.Update.IContinueUpdateFlag continueUpdateFlag, ILogger<ShouldStartUpdateChecker> logger, IOptionsMonitor<DevelopmentOptions> developmentOptions, IMiletraInstallationInformationProvider miletraInstallationInformationProvider, Miletra.OnPremise.AutoUpdate.IPersistence.IAutoUpdateVersionRepository autoUpdateVersionRepository, Miletra.OnPremise.AutoUpdate.IPersistence.IAutoUpdateConfigRepository autoUpdateConfigRepository, Miletra.OnPremise.AutoUpdate.IBL.IAutoUpdateHistoryManager autoUpdateHistoryManager, Miletra.OnPremise.AutoUpdate.IPersistence.ISystemConfigRepository systemConfigRepository, Miletra.OnPremise.AutoUpdate.IBL.Helper.IDateTimeService dateTimeService, Miletra.OnPremise.AutoUpdate.IBL.ICheckDiskSpaceForUpdate checkDiskSpaceForUpdate, Miletra.OnPremise.AutoUpdate.IBL.IVersionCleanup versionCleanup, Miletra.OnPremise.AutoUpdate.IBL.IDatabaseMethods databaseMethods, Miletra.OnPremise.AutoUpdate.IPersistence.IAutoUpdateFileRepository autoUpdateFileRepository)
        {
            this.databaseMethods = databaseMethods;
            this.autoUpdateFileRepository = autoUpdateFileRepository;
            this.continueUpdateFlag = continueUpdateFlag;
            this.logger = logger;
            this.developmentOptions = developmentOptions;
            this.installationInformationProvider = miletraInstallationInformationProvider;
            this.autoUpdateVersionRepository = autoUpdateVersionRepository;
            this.autoUpdateConfigRepository = autoUpdateConfigRepository;
            this.autoUpdateHistoryManager = autoUpdateHistoryManager;
            this.systemConfigRepository = systemConfigRepository;
            this.dateTimeService = dateTimeService;
            this.checkDiskSpaceForUpdate = checkDiskSpaceForUpdate;
            this.versionCleanup = versionCleanup;
        }
        public async Task<Result<StartUpdateInformation>> ShouldStartUpdate(AllMiletraInstallations miletraInstallations, CancellationToken cancellationToken)
        {
            UpdateTrigger updateTrigger;
            // The try covers only trigger selection, so an exception from the config repository
            // becomes a failed Result prefixed "Failed to check maintenance time".
            try
            {
                // A set continue flag means an earlier update must resume, so it wins over the
                // development option and the whole schedule.
                Result<bool> continueUpdate = this.continueUpdateFlag.GetContinueUpdateFlag();
                if (continueUpdate.IsFailed)
                {
                    Microsoft.Extensions.Logging.LoggerExtensions.LogCritical(logger, "Failed to get continue update flag: {error}", continueUpdate.Reasons);
                    return Result.Fail<StartUpdateInformation>("Failed to get continue update flag.");
                }
                if (continueUpdate.Value)
                {
                    updateTrigger = UpdateTrigger.ContinueUpdateFlag;
                }
                else if (this.developmentOptions.CurrentValue.IgnoreMaintenanceTime)
                {
                    updateTrigger = UpdateTrigger.Triggered;
                }
                else
                {
                    AutoUpdateConfig autoUpdateConfig = await this.autoUpdateConfigRepository.GetConfigAsync(cancellationToken);
                    // Runs before the trigger is computed, and passes false when no config row
                    // exists.
                    this.autoUpdateHistoryManager.ObserveUserTrigger(autoUpdateConfig?.IsAutoUpdateTriggeredByUser ?? false);
                    updateTrigger = this.GetUpdateTrigger(autoUpdateConfig);
                }
            }
            catch (Exception e)
            {
                return Result.Fail<StartUpdateInformation>("Failed to check maintenance time: " + e.Message);
            }
            // No trigger is a normal outcome: a successful Result carrying ShouldNotUpdate, not a
            // failure.
            if (updateTrigger == UpdateTrigger.No)
            {
                Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(logger, "Auto-update either not enabled, not triggered or not within the allotted maintenance time frame", Array.Empty<object>());
                return Miletra.OnPremise.AutoUpdate.Domain.StartUpdateInformation.ShouldNotUpdate();
            }
            return await this.CheckShouldStartUpdateAsync(miletraInstallations, updateTrigger, cancellationToken);
        }

        private async Task<Result<StartUpdateInformation>> CheckShouldStartUpdateAsync(AllMiletraInstallations allMiletraInstallations, UpdateTrigger updateTrigger, CancellationToken cancellationToken)
        {
            Miletra.OnPremise.AutoUpdate.Domain.MiletraInstallation miletraInstallation = default;
            AutoUpdateVersion autoUpdateVersion = default;
            string text = default;
            try
            {
                miletraInstallation = this.installationInformationProvider.GetInstalledMiletraInfo();
                // An installation that is not present is reported as a failure, unlike "no
                // version" or "already current", which decline successfully.
                if (!miletraInstallation.IsInstalled)
                {
                    return Result.Fail<StartUpdateInformation>("Miletra is not installed.");
                }
                // Null means nothing to follow: no newer version, no primary found, or the
                // primary's files are not all stored yet.
                autoUpdateVersion = await this.GetVersionToFollowAsync(allMiletraInstallations, cancellationToken);
                if (autoUpdateVersion == null)
                {
                    Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(logger, "No new version available", Array.Empty<object>());
                    return Miletra.OnPremise.AutoUpdate.Domain.StartUpdateInformation.ShouldNotUpdate();
                }
                // Versions flagged for manual installation are never installed from here, even
                // when forced or triggered.
                if (autoUpdateVersion.IsManualInstallationRequired)
                {
                    Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(logger, "Manual update required, auto-update is not possible", Array.Empty<object>());
                    return Miletra.OnPremise.AutoUpdate.Domain.StartUpdateInformation.ShouldNotUpdate();
                }
                // ForceInstallation skips both the version comparison and the history check, so
                // the same or a lower version can be installed again.
                if (!developmentOptions.CurrentValue.ForceInstallation)
                {
                    if (!this.IsNewVersionHigher(miletraInstallation.GetVersion(), autoUpdateVersion.Version))
                    {
                        Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(logger, "Already at latest version ({@Version})", new object[1] { autoUpdateVersion.Version });
                        // When the installed version is already equal or higher, the followed
                        // version is passed to cleanup before declining.
                        await this.versionCleanup.CleanupVersionAsync(allMiletraInstallations, autoUpdateVersion.Version, cancellationToken);
                        return Miletra.OnPremise.AutoUpdate.Domain.StartUpdateInformation.ShouldNotUpdate();
                    }
                    // Looks only at history entries for this machine's name and the followed
                    // version.
                    if (await autoUpdateHistoryManager.GetAllInstallsDoneOrFailed(new List<string> { Environment.MachineName }, autoUpdateVersion.Version, cancellationToken))
                    {
                        Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(logger, "History found for version {@version} pointing towards either a successful or failed install.", new object[1] { autoUpdateVersion.Version });
                        // Only Triggered retries a version that already finished or failed here.
                        // ContinueUpdateFlag and MaintenanceWindow stop, and return the version
                        // details with ShouldUpdate false.
                        if (!updateTrigger.Equals(UpdateTrigger.Triggered))
                        {
                            return new Miletra.OnPremise.AutoUpdate.Domain.StartUpdateInformation
                            {
                                ShouldUpdate = false,
                                UpdateTriggerReason = updateTrigger,
                                AutoUpdateVersion = autoUpdateVersion,
                                NewSchemaVersion = autoUpdateVersion.SchemaVersion,
                                CurrentSchemaVersion = string.Empty
                            };
                        }
                    }
                }
                // Empty string when there is no system config or no schema version. It feeds the
                // backup decision and the success result.
                text = (await this.systemConfigRepository.GetSystemConfigAsync(cancellationToken))?.SchemaVersion?.ToString() ?? string.Empty;

                // Null when this is not the primary server, there is no connection string, nothing
                // needs database space, or the space snapshot failed.
                var spaceDemand = await this.GetDatabaseDiskSpaceDemandAsync(allMiletraInstallations, miletraInstallation, autoUpdateVersion, text, cancellationToken);
                // Only the growth for update files is checked against the snapshot here. A demand
                // that needs only a backup file goes straight to the drive check below.
                if (spaceDemand != null && spaceDemand.GrowthRequiredInMb > 0)
                {
                    var result = DatabaseSpaceCalculator.Check(spaceDemand.Snapshot, spaceDemand.GrowthRequiredInMb);
                    // The first error's message becomes the abort reason stored in history.
                    if (result.IsFailed)
                        return await this.AbortUpdateAsync(autoUpdateVersion, updateTrigger, result.Errors[0].Message, cancellationToken);
                }

                // The drive check receives the possibly null demand and reports drivesRequired for
                // the message. Only the success branch carries the real current schema version;
                // the declining results set it to empty.
                return !this.checkDiskSpaceForUpdate.HasEnoughFreeDiskSpace(miletraInstallation, autoUpdateVersion, spaceDemand, out var drivesRequired) ? await this.AbortUpdateAsync(autoUpdateVersion, updateTrigger, this.checkDiskSpaceForUpdate.CreateInsufficientDiskSpaceMessage(drivesRequired), cancellationToken) : ((Result<StartUpdateInformation>)new Miletra.OnPremise.AutoUpdate.Domain.StartUpdateInformation
                {
                    ShouldUpdate = true,
                    UpdateTriggerReason = updateTrigger,
                    AutoUpdateVersion = autoUpdateVersion,
                    NewSchemaVersion = autoUpdateVersion.SchemaVersion,
                    CurrentSchemaVersion = text
                });
            }
            catch (Exception e)
            {
                return Result.Fail<StartUpdateInformation>("Failed to check for update start: " + e.Message);
            }
        }
        /// <summary>
        /// The primary server follows the newest stored version. Every other server follows
        /// whatever version the primary runs, so all of them converge on the primary's release.
        /// </summary>
        private async Task<Miletra.OnPremise.AutoUpdate.Domain.AutoUpdateVersion> GetVersionToFollowAsync(AllMiletraInstallations allMiletraInstallations, CancellationToken cancellationToken)
        {
            if (allMiletraInstallations.IsThisMachineThePrimaryServer())
            {
                return await this.autoUpdateVersionRepository.GetNewestUpdateVersionWithSubComponentsAsync(cancellationToken);
            }

            var primaryServer = allMiletraInstallations.GetPrimary();
            // The primary named in the installation list may be missing from it. That is logged
            // and treated as nothing to follow, not as an error.
            if (primaryServer is null)
            {
                logger.LogWarning("Primary server {PrimaryServer} not found among the installs; not picking a version to follow.", allMiletraInstallations.PrimaryServer);
                return null;
            }

            var version = await this.autoUpdateVersionRepository.GetUpdateVersionWithSubComponentsAsync(primaryServer.Version, cancellationToken);
            // The version is returned only once every file it lists is in the file repository, so
            // a secondary waits until the primary has stored them. A null version is returned as
            // null without checking files.
            if (version is not null && !await this.AreAllFilesStoredAsync(version, cancellationToken))
            {
                logger.LogInformation("Waiting for the primary server to store the files of {Version}.", version.Version);
                return null;
            }

            return version;
        }

        /// <summary>
        /// Writes an "Aborted" history entry with the failure text, then declines while still
        /// reporting which version was refused.
        /// </summary>
        private async Task<StartUpdateInformation> AbortUpdateAsync(Miletra.OnPremise.AutoUpdate.Domain.AutoUpdateVersion autoUpdateVersion, UpdateTrigger updateTriggerReason, string failure, CancellationToken cancellationToken)
        {
            await this.autoUpdateHistoryManager.AddHistory("Aborted", autoUpdateVersion.Version, failure, cancellationToken, null);
            return new Miletra.OnPremise.AutoUpdate.Domain.StartUpdateInformation()
            {
                ShouldUpdate = false,
                UpdateTriggerReason = updateTriggerReason,
                AutoUpdateVersion = autoUpdateVersion,
                NewSchemaVersion = autoUpdateVersion.SchemaVersion,
                CurrentSchemaVersion = string.Empty
            };
        }

        /// <summary>
        /// Builds the database space needs for the update, or null when nothing needs checking.
        /// </summary>
        private async Task<DatabaseDiskSpaceDemand> GetDatabaseDiskSpaceDemandAsync(AllMiletraInstallations allMiletraInstallations, MiletraInstallation miletraInstallation, AutoUpdateVersion autoUpdateVersion, string currentSchemaVersion, CancellationToken cancellationToken)
        {
            // Only the primary server with a database connection string measures database space.
            if (allMiletraInstallations.IsThisMachineThePrimaryServer() && miletraInstallation.ConnectionString != null)
            {
                // Extra growth is needed only in a distributed setup whose update files are not
                // yet all in the database. Otherwise the growth is 0.
                bool multipleFilesToStore = allMiletraInstallations.IsDistributed && !await this.AreAllFilesStoredAsync(autoUpdateVersion, cancellationToken);
                ulong growthRequiredInMb = multipleFilesToStore ? DatabaseSpaceCalculator.GetRequiredSpaceForUpdateFilesInMb(autoUpdateVersion) : 0UL;
                // The backup decision depends on whether the database is LocalDB and on the
                // current and new schema versions.
                bool includeBackupFile = AutoUpdateManager.IsDatabaseBackupRequired(miletraInstallation.IsLocalDb, currentSchemaVersion, autoUpdateVersion.SchemaVersion);
                if (growthRequiredInMb != 0UL || includeBackupFile)
                {
                    // The database is queried only when growth or a backup needs space. If the
                    // snapshot fails the result is null, so the growth check is skipped rather
                    // than aborting.
                    var snapshot = databaseMethods.GetDatabaseSpace(new SqlConnectionStringBuilder(miletraInstallation.ConnectionString));
                    if (snapshot.IsFailed)
                        return null;
                    return new Miletra.OnPremise.AutoUpdate.Domain.DatabaseDiskSpaceDemand
                    {
                        Snapshot = snapshot.Value,
                        GrowthRequiredInMb = growthRequiredInMb,
                        IncludeBackupFile = includeBackupFile,
                    };
                }
            }
            return null;
        }

        /// <summary>
        /// Compares the file names stored for the version's id with the files the version lists.
        /// </summary>
        private async Task<bool> AreAllFilesStoredAsync(AutoUpdateVersion autoUpdateVersion, CancellationToken cancellationToken)
        {
            ICollection<string> fileNamesByVersionAsync = await this.autoUpdateFileRepository.GetFileNamesByVersionAsync(autoUpdateVersion.AutoUpdateVersionId, cancellationToken);
            return autoUpdateVersion.AreAllFilesIn(fileNamesByVersionAsync);
        }

        /// <summary>
        /// Public helper. A null current version counts as older, so an unknown installed version
        /// allows the update.
        /// </summary>
        public bool IsNewVersionHigher(string currentVersion, string newVersion)
        {
            if (currentVersion == null)
            {
                return true;
            }
            Result<bool> result = VersionUtils.IsNewVersionHigher(currentVersion, newVersion);
            // Versions that cannot be compared are logged and treated as not higher, so no update
            // starts on that basis.
            if (result.IsFailed)
            {
                Microsoft.Extensions.Logging.LoggerExtensions.LogError(logger, "Failed to compare versions. {Reasons}", result.Reasons);
                return false;
            }
            return result.Value;
        }

        /// <summary>
        /// The order of checks matters. Disabled comes first, a user trigger next and bypasses all
        /// the scheduling conditions, then busy states, the weekday and the time window.
        /// </summary>
        private UpdateTrigger GetUpdateTrigger(Miletra.OnPremise.AutoUpdate.Domain.AutoUpdateConfig autoUpdateConfig)
        {
            // Any type at or below Off, and a missing config, mean no update.
            if (autoUpdateConfig == null || autoUpdateConfig.AutoUpdateType <= AutoUpdateType.Off)
            {
                return UpdateTrigger.No;
            }
            if (autoUpdateConfig.IsAutoUpdateTriggeredByUser)
            {
                return UpdateTrigger.Triggered;
            }
            // Days holds one character per weekday, indexed by DayOfWeek where Sunday is 0, and
            // '1' allows that day. For example, with "0111110" a Wednesday reads index 3, '1', and
            // passes, while Sunday reads '0' and stops. An update already installing or a fetcher
            // checking also blocks the window.
            if (autoUpdateConfig.IsAutoUpdateInstalling || autoUpdateConfig.IsFetcherCheckingForUpdates || autoUpdateConfig.Days[(int)dateTimeService.GetDatabaseDateTime().DayOfWeek] != '1')
            {
                return UpdateTrigger.No;
            }
            if (!IsWithinPreferredTime(autoUpdateConfig))
            {
                return UpdateTrigger.No;
            }
            return UpdateTrigger.MaintenanceWindow;
        }

        /// <summary>
        /// Only the time of day of the configured start is used, applied to today's database date.
        /// </summary>
        private bool IsWithinPreferredTime(Miletra.OnPremise.AutoUpdate.Domain.AutoUpdateConfig autoUpdateConfig)
        {
            DateTime databaseDateTime = this.dateTimeService.GetDatabaseDateTime();
            DateTime dateTime = databaseDateTime.Date.Add(autoUpdateConfig.AvailableUpdateInstallationTimeFrameStart.TimeOfDay);
            // The window runs for 50 minutes from the start, end excluded. With a 02:00 start,
            // 02:30 is inside and 02:50 is not. Because the start is always placed on the current
            // date, with a 23:30 start the time 00:10 is compared with 23:30 of that new day and
            // falls outside.
            if (databaseDateTime >= dateTime && databaseDateTime < dateTime.AddMinutes(50.0))
            {
                Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(logger, "The user preferred time of day to execute the update is now.", Array.Empty<object>());
                return true;
            }
            Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(logger, "Not the user preferred time of day to execute the update.", Array.Empty<object>());
            return false;
        }
    }
}
