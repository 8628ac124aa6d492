/*
 * Records auto-update history entries and answers which servers have installed, attempted or
 * failed a given version. AddHistory tags a new entry with the current machine from the two static
 * lookups, logs its message and saves it, but skips a repeated "Aborted" entry that falls inside
 * the configured hour window and whose description matches once MB/GB figures are masked.
 * ObserveUserTrigger has to be called on each check so that a fresh user trigger lets the next
 * Aborted entry bypass that skipping once; this flag is shared under a lock. The query methods run
 * fixed status sets through the repository and match rows to a server by scan server name or by
 * website install machine name.
 */
using Miletra.OnPremise.AutoUpdate.Configuration.Options;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.Enum;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.IBL.Helper;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Miletra.OnPremise.AutoUpdate.Utilities;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Collections.Concurrent;
using System.Text.RegularExpressions;

namespace Miletra.OnPremise.AutoUpdate.BL;

public partial class AutoUpdateHistoryManager(
    IAutoUpdateHistoryRepository autoUpdateHistoryRepository,
    ICheckManualUpdateFlags checkManualUpdateFlags,
    ILogger<AutoUpdateHistoryManager> logger,
    IDateTimeService dateTimeService,
    IOptionsMonitor<AppSettings> appSettings) : IAutoUpdateHistoryManager
{
    private readonly ConcurrentDictionary<string, byte> _historyKeysAddedInProcess = new();
    private readonly Lock _userTriggerLock = new();
    private bool _wasTriggeredByUserLastCheck;
    private bool _justTriggeredByUser;
    /// <summary>
    /// Terminal statuses: one row with any of these makes a server count as finished in
    /// GetAllInstallsDoneOrFailed.
    /// </summary>
    private static readonly HashSet<string> _allInstalledStatuses =
    [
        "Installed",
        "Reverted",
        "Aborted",
        "ManualUpdateRequired",
        "InstalledManually",
    ];

    private static readonly HashSet<string> _successfulInstalledStatuses =
    [
        "Installed",
        "InstalledManually",
    ];

    /// <summary>
    /// Includes the in-progress Updating and Restarting states, so a version that is already under
    /// way counts as attempted.
    /// </summary>
    private static readonly HashSet<string> _attemptedAutomaticallyStatuses =
    [
        "Installed",
        "Updating",
        "Restarting",
        "ManualUpdateRequired",
        "Reverted",
    ];

    /// <summary>
    /// Aborted is in this set, but AddHistory stores a repeated Aborted entry only once per
    /// duplicate window.
    /// </summary>
    private static readonly HashSet<string> _notifiableFailedStatuses =
    [
        "Reverted",
        "Aborted",
        "ManualUpdateRequired",
    ];

    /// <summary>
    /// Matches a number with an optional decimal part that is followed by MB or GB, without
    /// consuming the unit, so "need 3.2 GB, have 512 MB" becomes "need # GB, have # MB".
    /// </summary>
    private static readonly Regex _diskFigureRegex = new(
        @"[0-9]+(?:[.,][0-9]+)?(?=\s*[MG]B\b)",
        RegexOptions.CultureInvariant);

    /// <summary>
    /// CreateHistory looks these up with the lower-cased machine name, so keys and entries must be
    /// lower case to match.
    /// </summary>
    public static Dictionary<string, WebsiteInstall> MachineNameToWebsiteInstallMap { get; set; } = [];
    public static List<string> ScanServerNames { get; set; } = [];

    public void ObserveUserTrigger(bool isTriggeredByUser)
    {
        lock (_userTriggerLock)
        {
            // Sets the flag only on a false-to-true change. Calls of false then true set it, a
            // further true leaves it as it is (also when already consumed), and any false clears
            // it.
            if (isTriggeredByUser && !_wasTriggeredByUserLastCheck)
            {
                _justTriggeredByUser = true;
            }
            else if (!isTriggeredByUser)
            {
                _justTriggeredByUser = false;
            }

            _wasTriggeredByUserLastCheck = isTriggeredByUser;
        }
    }

    public async Task AddHistory(string status, string version, string message, CancellationToken cancellationToken, Exception? ex = null)
    {
        // Only "Aborted" is logged at warning level when there is no exception.
        bool isFailedStatus = status == "Aborted";

        // Without a version nothing is stored; the message is only logged.
        if (string.IsNullOrEmpty(version))
        {
            LogMessageToLogger(message, ex, isFailedStatus);
            return;
        }

        bool messageLogged = false;
        try
        {
            AutoUpdateHistory history = CreateHistory(status, version, message);
            // The duplicate check queries the repository, so it can throw into the catch below.
            bool skippedAsDuplicate = await ShouldSkipAsDuplicateHistory(history, cancellationToken);

            if (!skippedAsDuplicate)
            {
                // Log before persisting, so a save failure does not mask the underlying error
                LogMessageToLogger(message, ex, isFailedStatus);
                messageLogged = true;
                await autoUpdateHistoryRepository.AddHistoryAsync(history, cancellationToken);
            }
            else
            {
                logger.LogDebug(
                    ex,
                    "Skipping duplicate failure entry for version {Version} with status {Status}: {Message}",
                    version,
                    status,
                    message);
            }
        }
        catch (Exception innerEx)
        {
            // The exception is swallowed here, so callers never see a failed lookup or save.
            logger.LogError(innerEx, "Error writing history for version {Version} with status {Status}: {Message}", version, status, message);

            // Fallback: if the original exception was not logged yet, log it so it isn't lost
            if (ex is not null && !messageLogged)
            {
                // Reached when the duplicate check or entry creation threw before the message was
                // logged.
                logger.LogError(ex, "{Message}", message);
            }
        }
    }

    private AutoUpdateHistory CreateHistory(string status, string version, string message)
    {
        var history = new AutoUpdateHistory
        {
            Description = message,
            InstallationDate = dateTimeService.GetDatabaseDateTime(),
            Status = status,
            Version = version
        };

        // Lower-cased to match the static lookups; the entry can receive both a scan server name
        // and a website install id.
        string machineName = Environment.MachineName.ToLowerInvariant();
        if (ScanServerNames.Contains(machineName))
        {
            history.ScanServer = machineName;
        }

        if (MachineNameToWebsiteInstallMap.TryGetValue(machineName, out WebsiteInstall? websiteInstall))
        {
            history.WebsiteInstallId = websiteInstall.WebsiteInstallId;
        }

        return history;
    }

    // Only suppress duplicate failed attempts.
    private async Task<bool> ShouldSkipAsDuplicateHistory(AutoUpdateHistory history, CancellationToken cancellationToken)
    {
        // Any other status is always stored, so only Aborted entries can be suppressed.
        if (history.Status != "Aborted")
        {
            return false;
        }

        // The flag is consumed before the query, so only the first Aborted entry after a user
        // trigger bypasses the check, whatever the query returns.
        if (ConsumeUserTriggerFlag())
        {
            return false;
        }

        AutoUpdateHistory? latestMatchingFailure = await autoUpdateHistoryRepository.GetLatestForMachineAndVersionAndStatus(
            history.ScanServer,
            history.WebsiteInstallId,
            history.Version,
            history.Status,
            cancellationToken);

        if (latestMatchingFailure is null)
        {
            return false;
        }

        // Compares the database timestamps of both entries; a later clock reading on the old entry
        // gives a negative span, which counts as inside the window.
        TimeSpan elapsedSinceLastFailure = history.InstallationDate - latestMatchingFailure.InstallationDate;
        int minimumHours = appSettings.CurrentValue.MinimumHoursBetweenDuplicateFailures;

        // With a 6-hour setting, an earlier entry from 2 hours ago with "need 3.2 GB" against
        // "need 3.4 GB" is skipped, but one from 7 hours ago is stored. With a setting of 0, a
        // non-negative gap is never below it.
        return elapsedSinceLastFailure.TotalHours < minimumHours
            && AreEquivalentDownloadFailures(latestMatchingFailure.Description, history.Description);
    }

    private bool ConsumeUserTriggerFlag()
    {
        lock (_userTriggerLock)
        {
            // Read and clear in one locked step, so two concurrent callers cannot both see the
            // flag as set.
            bool wasJustTriggered = _justTriggeredByUser;
            _justTriggeredByUser = false;
            return wasJustTriggered;
        }
    }

    private static bool AreEquivalentDownloadFailures(string? firstDescription, string? secondDescription)
    {
        return string.Equals(
            NormalizeDownloadStateDescription(firstDescription),
            NormalizeDownloadStateDescription(secondDescription),
            StringComparison.OrdinalIgnoreCase);
    }

    private static string NormalizeDownloadStateDescription(string? description)
    {
        // A null description is normalized as empty, so two null descriptions compare as equal.
        return _diskFigureRegex.Replace(description ?? string.Empty, "#");
    }

    public Task<bool> GetWasSuccessfullyInstalled(string serverName, string version, CancellationToken cancellationToken)
    {
        return autoUpdateHistoryRepository.AnyForServerNameAndVersionAndStatuses(serverName, version, _successfulInstalledStatuses, cancellationToken);
    }

    public Task<bool> GetWasInstalledOrAttemptedAutomatically(string serverName, string version, CancellationToken cancellationToken)
    {
        return autoUpdateHistoryRepository.AnyForServerNameAndVersionAndStatuses(serverName, version, _attemptedAutomaticallyStatuses, cancellationToken);
    }

    public Task<bool> GetHadManualUpdateRequired(string serverName, string version, CancellationToken cancellationToken)
    {
        return autoUpdateHistoryRepository.AnyForServerNameAndVersionAndStatuses(
            serverName,
            version,
            ["ManualUpdateRequired"],
            cancellationToken);
    }

    public async Task<IReadOnlyCollection<string>> GetServersWithFailedInstall(IReadOnlyCollection<string> serverNames, string version, CancellationToken cancellationToken)
    {
        // Returns without a repository call when no server names are given.
        if (serverNames.Count == 0)
        {
            return [];
        }

        // One query covers all servers and the filtering happens in memory; names come back in
        // input order.
        var results = await autoUpdateHistoryRepository.GetByServerNamesAndVersion(serverNames.ToList(), version, cancellationToken);
        return serverNames.Where(serverName =>
        {
            return results.Exists(history => MatchesServer(serverName, history) && _notifiableFailedStatuses.Contains(history.Status));
        }).ToList();
    }

    public async Task<bool> GetAllInstallsDoneOrFailed(IList<string> serverNames, string version, CancellationToken cancellationToken)
    {
        // There is no empty-list guard here: with no server names, All returns true after the
        // query.
        var results = await autoUpdateHistoryRepository.GetByServerNamesAndVersion(serverNames, version, cancellationToken);

        return serverNames.All(serverName =>
        {
            return results.Exists(history => MatchesServer(serverName, history) && _allInstalledStatuses.Contains(history.Status));
        });
    }

    public async Task<bool> GetAllInstallsSuccessful(IList<string> serverNames, string version, CancellationToken cancellationToken)
    {
        // An empty version is answered false without querying.
        if (string.IsNullOrEmpty(version))
        {
            return false;
        }

        var results = await autoUpdateHistoryRepository.GetByServerNamesAndVersion(serverNames, version, cancellationToken);

        return serverNames.All(serverName =>
        {
            return results.Exists(history => MatchesServer(serverName, history) && _successfulInstalledStatuses.Contains(history.Status));
        });
    }

    /// <summary>
    /// A row belongs to a server if either its scan server or its website install machine name
    /// matches, ignoring case.
    /// </summary>
    private static bool MatchesServer(string serverName, AutoUpdateHistory? history)
    {
        if (history is null)
        {
            return false;
        }

        return StringHelpers.EqualsIgnoreCase(history.ScanServer, serverName)
            || StringHelpers.EqualsIgnoreCase(history.WebsiteInstall?.MachineName, serverName);
    }

    public async Task<bool> GetHasFailedInstall(string serverName, string version, CancellationToken cancellationToken)
    {
        return await autoUpdateHistoryRepository.GetHasFailedInstall(serverName, version, cancellationToken);
    }

    public async Task AddManualInstalls(CancellationToken cancellationToken = default)
    {
        IReadOnlyCollection<string> flaggedVersions = checkManualUpdateFlags.ConsumeManualUpdateFlags();
        if (flaggedVersions.Count == 0)
        {
            return;
        }

        // Every flagged version goes through AddHistory, so it is tagged with this machine, logged
        // at debug level and never treated as a duplicate, since it isn't Aborted.
        string message = AutoUpdateStatus.GetDescription("InstalledManually");
        foreach (string version in flaggedVersions)
        {
            await AddHistory("InstalledManually", version, message, cancellationToken);
        }
    }

    private void LogMessageToLogger(string message, Exception? ex, bool isFailedStatus)
    {
        // Skip empty descriptions
        if (string.IsNullOrEmpty(message))
        {
            return;
        }

        // If we have a valid exception always log it, signalling an error in the processing
        if (ex is not null)
        {
            // An exception always gives an error entry, even when the status is not a failure.
            logger.LogError(ex, "{Message}", message);
            return;
        }

        // If we don't have an exception, log it as a warning for a failed status, otherwise as debug info.
        // Since these don't result from actual exceptions, we don't log them as errors, but rather as informative messages.
        if (isFailedStatus)
        {
            logger.LogWarning("{Message}", message);
        }
        else
        {
            logger.LogDebug("{Message}", message);
        }
    }
}
