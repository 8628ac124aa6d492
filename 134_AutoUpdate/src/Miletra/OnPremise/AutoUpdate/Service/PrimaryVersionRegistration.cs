using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Miletra.OnPremise.AutoUpdate.BL;
using Miletra.OnPremise.AutoUpdate.Configuration.Options;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Miletra.OnPremise.AutoUpdate.Service
{
    /// <summary>
    /// When the primary server has a newer version whose files are not stored yet, it looks the version
    /// up, downloads it and adds its files to the database for the other servers. It also keeps the install
    /// history up to date by recording manual installations and clearing the manual installation flag.
    /// </summary>
    internal class PrimaryVersionRegistration : IPrimaryVersionRegistration
    {
        private readonly ICheckForNewVersion _checkForNewVersion;
        private readonly IAutoUpdateVersionRepository _autoUpdateVersionRepository;
        private readonly IAutoUpdateFileRepository _autoUpdateFileRepository;
        private readonly IAutoUpdateFileManager _autoUpdateFileManager;
        private readonly IDownloadNewVersionService _downloadNewVersionService;
        private readonly IAutoUpdateHistoryManager _autoUpdateHistoryManager;
        private readonly TimeProvider _timeProvider;
        private readonly IOptionsMonitor<AppSettings> _appSettings;
        private readonly ILogger<PrimaryVersionRegistration> _logger;
        /// <summary>
        /// Both fields live only in this instance and are never cleared, so after a restart every
        /// version is attempted again at once. Each holds just one version, so a second version
        /// overwrites the first.
        /// </summary>
        private (string Version, DateTimeOffset Timestamp)? _lastDistributedVersion;
        private (string Version, DateTimeOffset Timestamp)? _lastFailedVersion;

        public PrimaryVersionRegistration(
            ICheckForNewVersion checkForNewVersion,
            IAutoUpdateVersionRepository autoUpdateVersionRepository,
            IAutoUpdateFileRepository autoUpdateFileRepository,
            IAutoUpdateFileManager autoUpdateFileManager,
            IDownloadNewVersionService downloadNewVersionService,
            IAutoUpdateHistoryManager autoUpdateHistoryManager,
            TimeProvider timeProvider,
            IOptionsMonitor<AppSettings> appSettings,
            ILogger<PrimaryVersionRegistration> logger)
        {
            _checkForNewVersion = checkForNewVersion;
            _autoUpdateVersionRepository = autoUpdateVersionRepository;
            _autoUpdateFileRepository = autoUpdateFileRepository;
            _autoUpdateFileManager = autoUpdateFileManager;
            _downloadNewVersionService = downloadNewVersionService;
            _autoUpdateHistoryManager = autoUpdateHistoryManager;
            _timeProvider = timeProvider;
            _appSettings = appSettings;
            _logger = logger;
        }

        public async Task RunAsync(AllMiletraInstallations installations,
            PrimaryGate gate,
            SqlConnectionStringBuilder connection,
            CancellationToken cancellationToken)
        {
            foreach (var install in installations.Installs)
            {
                if (install != installations.GetPrimary())
                    continue;

                // Recording comes before clearing, and both run on every pass for each primary
                // install, including the current version and older ones.
                await RecordManualInstallAsync(install, cancellationToken);
                await ClearManualUpdateFlagAsync(install, cancellationToken);

                // A single-server install has no other servers to distribute to, and installs at or
                // below the running build have nothing to distribute, but the history and flag steps
                // above still run for them.
                if (!installations.IsDistributed || install.Version.GetVersion() <= GetVersions.GetCurrentBuildNumber())
                    continue;

                // A version that was handled recently is only picked up again after the version check interval.
                if (IsInRetryCooldown(_lastDistributedVersion, install.Version) ||
                    IsInRetryCooldown(_lastFailedVersion, install.Version))
                    continue;

                var ready = await AreVersionFilesStoredAsync(install.Version, cancellationToken);
                // A version whose files are already stored counts as distributed without any
                // download. RegisterVersionAsync runs only when the files are missing, because of
                // the short-circuit.
                if (ready || await RegisterVersionAsync(install.Version, connection, cancellationToken))
                    _lastDistributedVersion = (install.Version, _timeProvider.GetUtcNow());
                else
                    _lastFailedVersion = (install.Version, _timeProvider.GetUtcNow());
            }
        }

        /// <summary>
        /// Returns true when the last attempt was for this version and the
        /// <see cref="AppSettings.VersionCheckInterval"/> has not yet passed since then.
        /// </summary>
        private bool IsInRetryCooldown((string Version, DateTimeOffset Timestamp)? lastAttempt, string version)
        {
            if (lastAttempt.HasValue)
            {
                var attempt = lastAttempt.Value;
                // The version is compared case-insensitively, so "1.2.3-RC" and "1.2.3-rc" share
                // one cooldown.
                if (string.Equals(attempt.Version, version, StringComparison.OrdinalIgnoreCase))
                    return _timeProvider.GetUtcNow() - attempt.Timestamp < _appSettings.CurrentValue.VersionCheckInterval;
            }

            return false;
        }

        /// <summary>
        /// Records a manual installation for a server, unless the version was already installed or attempted
        /// automatically on it.
        /// </summary>
        private async Task RecordManualInstallAsync(MiletraInstall install, CancellationToken cancellationToken)
        {
            if (!await _autoUpdateHistoryManager.GetWasInstalledOrAttemptedAutomatically(install.MachineName, install.Version, cancellationToken))
            {
                // The entry is written with "Installed" status and a null last argument, and
                // install.MachineName is not passed here, unlike in the check above.
                await _autoUpdateHistoryManager.AddHistory(
                    "Installed",
                    install.Version,
                    "Installed manually (detected by auto-update).",
                    cancellationToken,
                    null);
            }
        }

        /// <summary>
        /// Clears the manual installation flag of a version unless the server had a manual update required for it.
        /// </summary>
        private async Task ClearManualUpdateFlagAsync(MiletraInstall install, CancellationToken cancellationToken)
        {
            // The version-wide flag is cleared as soon as one primary install of that version
            // shows no manual-update history.
            if (!await _autoUpdateHistoryManager.GetHadManualUpdateRequired(install.MachineName, install.Version, cancellationToken))
            {
                await _autoUpdateVersionRepository.ClearManualInstallationRequiredAsync(install.Version, cancellationToken);
            }
        }

        private async Task<bool> AreVersionFilesStoredAsync(string version, CancellationToken cancellationToken)
        {
            var autoUpdateVersion = await _autoUpdateVersionRepository.GetUpdateVersionWithSubComponentsAsync(version, cancellationToken);
            if (autoUpdateVersion == null)
                return false;

            var files = await _autoUpdateFileRepository.GetFileNamesByVersionAsync(autoUpdateVersion.AutoUpdateVersionId, cancellationToken);
            // A version found in the database still counts as missing while any of its expected
            // files is absent, so a half-finished upload is downloaded and stored again.
            return autoUpdateVersion.AreAllFilesIn(files);
        }

        /// <summary>
        /// Looks the version up, downloads it and adds its files to the database. Failures are written to the
        /// install history.
        /// </summary>
        private async Task<bool> RegisterVersionAsync(string version, SqlConnectionStringBuilder connection, CancellationToken cancellationToken)
        {
            var result = await _checkForNewVersion.RegisterVersionAsync(version, cancellationToken);
            if (result.IsFailed)
            {
                _logger.LogError("Could not look up version {Version}: {Reasons}", version, result.Errors);
                var reasons = string.Join(" ", result.Errors.Select(error => error.Message));
                // AddHistoryOnce is used so a version that keeps failing on each retry does not
                // add a new history row each time.
                await _autoUpdateHistoryManager.AddHistoryOnce("Aborted", version,
                    $"Version {version} could not be retrieved from the Versions API ({reasons}), so the other servers cannot update to it yet. {GetRetryNote()}",
                    cancellationToken);
                return false;
            }

            var autoUpdateVersion = result.Value;
            // A successful lookup with no value means the version exists but cannot be distributed
            // automatically. Its message gives no retry note, although RunAsync still retries it
            // after the cooldown.
            if (autoUpdateVersion == null)
            {
                await _autoUpdateHistoryManager.AddHistoryOnce("Aborted", version,
                    "Version " + version + " is not available for automatic distribution, so the other servers cannot update to it automatically. Update them manually.",
                    cancellationToken);
                return false;
            }

            // Files are added to the database only after the download succeeds. Both failure paths
            // go to the same history entry, and the details are left to the log.
            var stored = (await _downloadNewVersionService.ExecuteAsync(autoUpdateVersion, cancellationToken)).IsSuccess;
            if (stored)
                stored = await _autoUpdateFileManager.AddFilesToDb(autoUpdateVersion, connection, cancellationToken);

            if (stored)
                return true;

            await AddDistributionAbortedHistoryAsync(version, cancellationToken);
            return false;
        }

        private Task AddDistributionAbortedHistoryAsync(string version, CancellationToken cancellationToken)
        {
            return _autoUpdateHistoryManager.AddHistoryOnce("Aborted", version,
                $"Version {version} could not be made available to the other servers. {GetRetryNote()} See the auto-update log for details.",
                cancellationToken);
        }

        private string GetRetryNote()
        {
            // Whole hours are shown, so an interval of 90 minutes appears as "2 hour(s)" and one
            // under 30 minutes appears as "0 hour(s)".
            return $"Auto-update retries every {_appSettings.CurrentValue.VersionCheckInterval.TotalHours:0} hour(s).";
        }
    }
}
