/*
 * Runs a background loop that, every 30 seconds, checks that the local Miletra installation is
 * detected, its database is reachable and its schema is recent enough, and then drives the
 * auto-update across the primary and non-primary servers. Each pass waits for firstrun, starts the
 * status job once, cleans up old versions and runs the update process, and then the network
 * discovery migration when its table exists. On the primary server, a fleet gate decides whether
 * to look for a new version, while non-primary servers wait until the primary server is on the
 * target version. Update files are prepared, the install is approved, and then it is installed,
 * verified and recorded in the history. The connection string cached under "conn" and the
 * `_heldBack` timer are the state that carries over between passes.
 */
#nullable enable
using System.ComponentModel.DataAnnotations;
using System.Runtime.Versioning;
using FluentResults;

using Miletra.OnPremise.AutoUpdate.BL;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.Enum;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.IBL.Helper;
using Miletra.OnPremise.AutoUpdate.IBL.Migration;
using Miletra.OnPremise.AutoUpdate.IBL.Update;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Miletra.OnPremise.AutoUpdate.ISA;
using Miletra.OnPremise.AutoUpdate.Persistence;
using Miletra.OnPremise.AutoUpdate.Service;

using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Miletra.OnPremise.AutoUpdate.Service;

/// <summary>
/// Hosted service whose only state between passes is `_heldBack` and the delay. The flags that
/// track first-run and the status job are locals of `ExecuteAsync`.
/// </summary>
internal class AutoUpdateService : BackgroundService
{
    private readonly ICheckForNewVersion _checkForNewVersion;
    private readonly IDownloadNewVersionService _downloadNewVersionService;
    private readonly IAutoUpdateManager _autoUpdateManager;
    private readonly IShouldStartUpdateChecker _shouldStartUpdateChecker;
    private readonly ILogger<AutoUpdateService> _logger;
    private readonly IUpdateVerifier _updateVerifier;
    private readonly IAutoUpdateHistoryManager _autoUpdateHistoryManager;
    private readonly IPhoneHome _phoneHome;
    private readonly IMiletraInstallationInformationProvider _miletraInstallationInformationProvider;
    private readonly IMiletraInstallsManager _miletraInstallsManager;
    private readonly IAutoUpdateFileManager _autoUpdateFileManager;
    private readonly IAutoUpdateVersionRepository _autoUpdateVersionRepository;
    private readonly IDbContextFactory<AutoUpdateContext> _dbContextFactory;
    private readonly IDateTimeService _dateTimeService;
    private readonly IAutoUpdateConfigRepository _autoUpdateConfigRepository;
    private readonly IMemoryCache _cache;
    private readonly IMigrateToNetworkDiscovery _migrateToNetworkDiscovery;
    private readonly IDatabaseMethods _databaseMethods;
    private readonly ServiceStatusJob _serviceStatusJob;
    private readonly ISystemConfigRepository _systemConfigRepository;
    private readonly IVersionCleanup _versionCleanup;
    private readonly IFleetUpdateGate _fleetUpdateGate;
    private readonly IPrimaryVersionRegistration _primaryVersionRegistration;
    private readonly IContinueUpdateFlag _continueUpdateFlag;
    /// <summary>
    /// How long `RunUpdate` waits after a successful install before it verifies it. It is 15
    /// seconds unless replaced through `VerifyUpdateDelay`.
    /// </summary>
    private readonly TimeSpan _verifyUpdateDelay;

    // The non-primary servers the primary server is waiting for, and since when.
    // Restarted when that list changes or a server is installing.
    private (string WaitingFor, DateTime FirstSeen)? _heldBack;

    /// <summary>
    /// How long, on top of the longest gap between two maintenance windows, the primary server
    /// waits for the non-primary servers before a warning is written to the history.
    /// </summary>
    private static readonly TimeSpan PrimaryHeldBackWarningTimeout = TimeSpan.FromDays(1);

    /// <summary>
    /// Stores the injected dependencies. The only value computed here is the verification delay's
    /// default.
    /// </summary>
    public AutoUpdateService(ICheckForNewVersion checkForNewVersion,
        IDownloadNewVersionService downloadNewVersionService,
        IAutoUpdateManager autoUpdateManager,
        IShouldStartUpdateChecker
            shouldStartUpdateChecker,
        ILogger<AutoUpdateService> logger,
        IUpdateVerifier updateVerifier,
        IAutoUpdateHistoryManager autoUpdateHistoryManager,
        IPhoneHome phoneHome,
        IMiletraInstallationInformationProvider miletraInstallationInformationProvider,
        IMiletraInstallsManager miletraInstallsManager,
        IAutoUpdateFileManager autoUpdateFileManager,
        IAutoUpdateVersionRepository autoUpdateVersionRepository,
        IDbContextFactory<AutoUpdateContext> dbContextFactory,
        IDateTimeService dateTimeService,
        IAutoUpdateConfigRepository autoUpdateConfigRepository,
        IMemoryCache cache,
        IMigrateToNetworkDiscovery migrateToNetworkDiscovery,
        IDatabaseMethods databaseMethods,
        ServiceStatusJob serviceStatusJob,
        ISystemConfigRepository systemConfigRepository,
        IVersionCleanup versionCleanup,
        IFleetUpdateGate fleetUpdateGate,
        IPrimaryVersionRegistration primaryVersionRegistration,
        IContinueUpdateFlag continueUpdateFlag)
    {
        _checkForNewVersion = checkForNewVersion;
        _downloadNewVersionService = downloadNewVersionService;
        _autoUpdateManager = autoUpdateManager;
        _shouldStartUpdateChecker = shouldStartUpdateChecker;
        _logger = logger;
        _updateVerifier = updateVerifier;
        _autoUpdateHistoryManager = autoUpdateHistoryManager;
        _phoneHome = phoneHome;
        _miletraInstallationInformationProvider = miletraInstallationInformationProvider;
        _miletraInstallsManager = miletraInstallsManager;
        _autoUpdateFileManager = autoUpdateFileManager;
        _autoUpdateVersionRepository = autoUpdateVersionRepository;
        _dbContextFactory = dbContextFactory;
        _dateTimeService = dateTimeService;
        _autoUpdateConfigRepository = autoUpdateConfigRepository;
        _cache = cache;
        _migrateToNetworkDiscovery = migrateToNetworkDiscovery;
        _databaseMethods = databaseMethods;
        _serviceStatusJob = serviceStatusJob;
        _systemConfigRepository = systemConfigRepository;
        _versionCleanup = versionCleanup;
        _fleetUpdateGate = fleetUpdateGate;
        _primaryVersionRegistration = primaryVersionRegistration;
        _continueUpdateFlag = continueUpdateFlag;
        _verifyUpdateDelay = TimeSpan.FromSeconds(15);
    }

    /// <summary>
    /// Init-only, so the delay can be replaced only in an object initializer when the service is
    /// created, never while the loop runs.
    /// </summary>
    internal TimeSpan VerifyUpdateDelay
    {
        get { return _verifyUpdateDelay; }
        init { _verifyUpdateDelay = value; }
    }

    /// <summary>
    /// Marked Windows-only, so callers on other platforms get platform-compatibility warnings.
    /// </summary>
    [SupportedOSPlatform("windows")]
    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        // Both flags are locals, so they survive every loop iteration but start false again
        // whenever `ExecuteAsync` is started anew.
        bool serviceStatusJobStarted = false;
        bool firstRunPassed = false;

        // Each iteration is one pass. Even a pass that fails or is skipped reaches the 30-second
        // delay in the finally block.
        while (!stoppingToken.IsCancellationRequested)
        {
            try
            {
                (bool readyToInscpect, MiletraInstallation miletraInstallation) =
                    await InitiateUpdateProcess();

                // True only when the installation was detected, its database answered, and the
                // minimum schema version is present.
                if (readyToInscpect)
                {
                    // Firstrun is queried only until it is first seen finished. After that, later
                    // passes skip the query. The continue still runs the finally delay.
                    if (!firstRunPassed && !await WaitForFirstRun(stoppingToken))
                    {
                        continue;
                    }

                    firstRunPassed = true;

                    // The job starts at most once per `ExecuteAsync` run, and only after its table
                    // exists. Until then the table is checked again on every pass.
                    if (!serviceStatusJobStarted &&
                        _databaseMethods.TableExists(miletraInstallation.ConnectionString!, "tsysAutoUpdateService"))
                    {
                        serviceStatusJobStarted = true;
                        // The returned task is not awaited, so the job runs alongside this loop
                        // and stops through the same token.
                        _serviceStatusJob.RunAsync(
                            miletraInstallation.IsLocalDb,
                            stoppingToken);
                    }

                    // The server list is loaded again on each pass, so it reflects servers that
                    // were added or changed since the last pass.
                    AllMiletraInstallations miletraInstallations =
                        await _miletraInstallsManager.GetAllInstallsInUseAsync(stoppingToken);

                    // Old versions are cleaned up before the update process, with the local
                    // install's current version passed as the reference.
                    await _versionCleanup.CleanupOldVersionsAsync(miletraInstallations,
                        miletraInstallation.GetVersion(), stoppingToken);

                    await RunUpdateProcess(miletraInstallations, miletraInstallation, stoppingToken);

                    // The migration runs after the update process, on every pass where its table
                    // exists.
                    if (_databaseMethods.TableExists(miletraInstallation.ConnectionString!,
                            "tsysNetworkDiscoveryMigration"))
                    {
                        await _migrateToNetworkDiscovery.RunMigrationProcess(miletraInstallation, stoppingToken);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation only gets logged. The loop condition then ends the loop, unless the
                // delay below throws first.
                _logger.LogInformation("Cancellation requested, stopping update check.");
            }
            catch (Exception e)
            {
                // Any other error is logged and the next pass tries again after the delay, so one
                // failing pass does not stop the service.
                _logger.LogError(e, "Unexpected error occurred");
            }
            finally
            {
                // With a cancelled token, `Task.Delay` throws. That exception leaves the finally
                // block and ends `ExecuteAsync`.
                await Task.Delay(TimeSpan.FromSeconds(30), stoppingToken);
            }
        }
    }

    /// <summary>
    /// Applies three checks in order: installed, connection string usable, minimum schema. The
    /// first failing check returns false along with the installation.
    /// </summary>
    private async
        Task<(bool readyToInscpect, MiletraInstallation miletraInstallation)> InitiateUpdateProcess()
    {
        // The database time zone is refreshed at the start of each pass, before any check or
        // update step uses `_dateTimeService`.
        _dateTimeService.RefreshDbTimeZone();

        MiletraInstallation miletraInstallation =
            _miletraInstallationInformationProvider.GetInstalledMiletraInfo();

        if (!miletraInstallation.IsInstalled)
        {
            _logger.LogError("Miletra is not installed or could not be detected.");
            return (false, miletraInstallation);
        }

        // This also tests the connection and caches it, so the schema check below runs only after
        // a connection has succeeded in this pass.
        if (!await TryGetConnectionString(miletraInstallation))
        {
            return (false, miletraInstallation);
        }

        if (!_databaseMethods.IsMinimumSchemaVersion())
        {
            _logger.LogInformation("Waiting for Miletra to update to the minimum required schema version.");
            return (false, miletraInstallation);
        }

        return (true, miletraInstallation);
    }

    /// <summary>
    /// Builds the connection string used by later steps. Unless `IsLocalDb` is true, the string is
    /// rebuilt with `Encrypt` set to `Optional`, so SqlClient does not demand an encrypted
    /// connection.
    /// </summary>
    private async Task<bool> TryGetConnectionString(MiletraInstallation installation)
    {
        if (installation.ConnectionString == null)
        {
            _logger.LogWarning("Cannot get connection string from Miletra installation");
            return false;
        }

        string? connectionString = installation.ConnectionString;

        if (installation.IsLocalDb != true)
        {
            // Only the `Encrypt` setting changes. The builder keeps the rest of the original
            // string's settings.
            var sqlConnectionStringBuilder = new SqlConnectionStringBuilder(connectionString)
            {
                Encrypt = SqlConnectionEncryptOption.Optional
            };
            connectionString = sqlConnectionStringBuilder.ConnectionString;
        }

        // Rebuilding can produce an empty string, so emptiness is checked after it.
        if (string.IsNullOrEmpty(connectionString))
        {
            return false;
        }

        // The cache entry is written only after this connect succeeds. A failed connect leaves the
        // value from an earlier successful pass in place.
        if (!await _databaseMethods.CanConnectAsync(connectionString))
        {
            _logger.LogWarning("Cannot connect to the Miletra installation's database");
            return false;
        }

        // `MakePrimaryVersionAvailable` reads this key. No expiry is set here.
        _cache.Set("conn", connectionString);
        return true;
    }

    /// <summary>
    /// The `is not { Firstrun: false }` pattern also matches a null config, so a missing config is
    /// treated as "still waiting" just like an unfinished firstrun.
    /// </summary>
    private async Task<bool> WaitForFirstRun(CancellationToken cancellation)
    {
        if (await _systemConfigRepository.GetSystemConfigAsync(cancellation) is not { Firstrun: false })
        {
            _logger.LogInformation("Waiting for firstrun.");
            return false;
        }

        return true;
    }

    /// <summary>
    /// `ShouldCheckForNewVersionAsync` alone decides whether this pass may check. `force` is passed
    /// through to the check itself.
    /// </summary>
    private async Task CheckForNewVersionIfAllowed(string version, bool force, CancellationToken cancellation)
    {
        if (await _checkForNewVersion.ShouldCheckForNewVersionAsync(cancellation))
        {
            await _checkForNewVersion.ExecuteAsync(version, force, cancellation);
        }
        else
        {
            _logger.LogInformation("Not checking for new version, last check was too recent");
        }
    }

    /// <summary>
    /// Errors are logged and swallowed, so a failure while recording manual installs never stops
    /// the update process that follows.
    /// </summary>
    private async Task CheckManualInstallations(CancellationToken cancellation)
    {
        try
        {
            await _autoUpdateHistoryManager.AddManualInstalls(cancellation);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error during CheckManualInstallations");
        }
    }

    /// <summary>
    /// Steps in order: record manual installs, require a primary server, let the primary server
    /// pass its gate, ask whether to update, and then either update or check whether the version is
    /// finished.
    /// </summary>
    internal async Task RunUpdateProcess(AllMiletraInstallations miletraInstallations,
        MiletraInstallation miletraInstallation,
        CancellationToken stoppingToken)
    {
        // Manual installs are recorded even when no primary server can be determined.
        await CheckManualInstallations(stoppingToken);

        if (!miletraInstallations.HasPrimaryServer)
        {
            _logger.LogError("Could not determine primary server.");
            return;
        }

        // Short-circuits. Only the primary server checks the continue flag, and that check only
        // peeks at the flag, so it stays set. When the flag is not set, a closed gate ends this
        // pass.
        if (miletraInstallations.IsThisMachineThePrimaryServer() &&
            !_continueUpdateFlag.PeekContinueUpdateFlag() &&
            !await AnnouncePrimaryVersion(miletraInstallations, miletraInstallation.GetVersion(), stoppingToken))
        {
            return;
        }

        FluentResults.Result<StartUpdateInformation> updateInfo =
            await _shouldStartUpdateChecker.ShouldStartUpdate(miletraInstallations, stoppingToken);

        if (!updateInfo.IsSuccess)
        {
            // Each reason is logged on its own line, and nothing is started.
            updateInfo.Reasons.ForEach(a => { _logger.LogError("{error}", a.Message); });
            return;
        }

        if (stoppingToken.IsCancellationRequested)
        {
            _logger.LogInformation("Cancellation requested, stopping update check.");
            return;
        }

        // When no update should start but a version is still known, the servers' results may
        // already complete it, so completion is checked instead.
        if (updateInfo.Value.ShouldUpdate)
        {
            await StartUpdateAsync(updateInfo.Value, miletraInstallations, stoppingToken);
        }
        else if (updateInfo.Value.AutoUpdateVersion != null)
        {
            await CompleteUpdateIfDoneAsync(updateInfo.Value.AutoUpdateVersion.Version,
                miletraInstallations, stoppingToken);
        }
    }

    /// <summary>
    /// A non-primary server installs only once the primary server runs the version and its history
    /// records that install. Files are prepared before that history check, so they are ready once
    /// it passes.
    /// </summary>
    private async Task StartUpdateAsync(StartUpdateInformation startInfo,
        AllMiletraInstallations installs, CancellationToken cancellation)
    {
        if (startInfo.AutoUpdateVersion == null)
        {
            _logger.LogWarning("Start update info contains no version number");
            return;
        }

        // `IsNotOnPrimaryVersion` also returns true when the primary server is missing from the
        // list, which holds this server back too.
        if (!installs.IsThisMachineThePrimaryServer()
            && IsNotOnPrimaryVersion(startInfo.AutoUpdateVersion.Version, installs))
        {
            _logger.LogInformation("Waiting for the primary server to finish updating.");
            return;
        }

        // False covers both a failed preparation and any exception during it.
        bool filesReady = await PrepareDownloadAsNeededAsync(startInfo, installs, cancellation);

        // The primary server counts as installed for itself. A non-primary server needs a
        // successful install of this version recorded for the primary server.
        bool installedPrimary = installs.IsThisMachineThePrimaryServer() ||
                                await _autoUpdateHistoryManager.GetWasSuccessfullyInstalled(
                                    installs.PrimaryServer,
                                    startInfo.AutoUpdateVersion.Version, cancellation);

        if (filesReady && installedPrimary)
        {
            // an update continued through the continue flag skips the install approval.
            if (startInfo.UpdateTriggerReason != UpdateTrigger.ContinueUpdateFlag)
            {
                // The role is taken from the list used so far. The list is then reloaded, so the
                // gate sees any server that started updating while the files were being prepared.
                bool isPrimary = installs.IsThisMachineThePrimaryServer();
                installs = await _miletraInstallsManager.GetAllInstallsInUseAsync(cancellation);

                if (!await MayInstallAsync(isPrimary, installs, startInfo.AutoUpdateVersion.Version, cancellation))
                {
                    return;
                }
            }

            // Runs with the freshly loaded list when approval was needed, and with the original
            // list when the continue flag skipped it.
            await RunUpdate(startInfo, installs, cancellation);
        }
        else if (!filesReady && installedPrimary)
        {
            // Files that are not ready still let the completion check run. When `installedPrimary`
            // is false, nothing happens this pass.
            await CompleteUpdateIfDoneAsync(startInfo.AutoUpdateVersion.Version, installs, cancellation);
        }
    }

    /// <summary>
    /// Installs, waits, verifies, and then records the outcome in the history and through phone
    /// home. Only the primary server marks the version as needing a manual update, and every
    /// outcome ends with the completion check.
    /// </summary>
    private async Task RunUpdate(StartUpdateInformation startInfo,
        AllMiletraInstallations installs, CancellationToken cancellation)
    {
        string autoUpdateVersion = startInfo.AutoUpdateVersion.Version;

        // we don't know if a continue flag update succeeds, leave the install history for the secondary servers be.
        // they can detect if the update was succesful.
        if (startInfo.UpdateTriggerReason != UpdateTrigger.ContinueUpdateFlag)
        {
            await _autoUpdateHistoryManager.AddHistory("Updating", autoUpdateVersion, "Starting update",
                cancellation);
        }

        // The role flag tells the manager whether this machine is the primary server.
        Result<Version> updated =
            await _autoUpdateManager.UpdateAllToVersion(startInfo,
                installs.IsThisMachineThePrimaryServer(), cancellation);

        // A cancelled install returns without any history, phone-home or completion check, so the
        // next run decides again.
        if (cancellation.IsCancellationRequested)
        {
            return;
        }

        if (updated.IsSuccess)
        {
            _logger.LogInformation("Delaying update verification for {delay}", _verifyUpdateDelay);
            // Cancellation during this wait throws, so verification and recording are skipped as
            // well.
            await Task.Delay(_verifyUpdateDelay, cancellation);
            Result updateResult = await _updateVerifier.VerifyUpdate();
            if (updateResult.IsSuccess)
            {
                _logger.LogInformation("Update completed successfully");

                await _autoUpdateHistoryManager.AddHistory("Installed",
                    startInfo.AutoUpdateVersion.Version,
                    "Installed", cancellation);

                // A successful install is reported with an empty message.
                await PhoneHome(autoUpdateVersion, string.Empty, "Installed", cancellation);
                // The version is removed only when every listed server has a successful install of
                // it.
                await ClearCompletedUpdateAsync(autoUpdateVersion, installs, cancellation);
            }
            else
            {
                _logger.LogError("Update failed: {error}", updateResult.Reasons);
                // All failure reasons are sent as one message, one reason per line.
                await PhoneHome(autoUpdateVersion, string.Join(Environment.NewLine, updateResult.Reasons),
                    "ManualUpdateRequired", cancellation);

                await _autoUpdateHistoryManager.AddHistory("ManualUpdateRequired",
                    autoUpdateVersion,
                    "Update verification was unsuccessful",
                    cancellation);

                // Each server records its own failure in the history, but only the primary server
                // marks the version itself as needing a manual update.
                if (installs.IsThisMachineThePrimaryServer())
                {
                    await _autoUpdateVersionRepository.SetToManualRequired(autoUpdateVersion, cancellation);
                }
            }
        }
        else
        {
            _logger.LogError("Update failed: {error}", updated.Reasons);
            await PhoneHome(autoUpdateVersion, string.Join(Environment.NewLine, updated.Reasons),
                "ManualUpdateRequired", cancellation);

            await _autoUpdateHistoryManager.AddHistory("ManualUpdateRequired",
                autoUpdateVersion,
                "Update was unsuccessful",
                cancellation);

            if (installs.IsThisMachineThePrimaryServer())
            {
                await _autoUpdateVersionRepository.SetToManualRequired(autoUpdateVersion, cancellation);
            }
        }

        // Reached after success and after both failure paths, so a failed server still counts
        // towards "done or failed".
        await CompleteUpdateIfDoneAsync(autoUpdateVersion, installs, cancellation);
    }

    /// <summary>
    /// Primary server only: decides whether the primary server may move past its current version.
    /// While the gate is closed the reason is reported; the result tells whether to continue.
    /// </summary>
    private async Task<bool> AnnouncePrimaryVersion(AllMiletraInstallations installs, string version,
        CancellationToken cancellation)
    {
        // One gate result serves the new-version check, the version registration and the
        // `_heldBack` handling, so all three act on the same view of the fleet.
        PrimaryGate gate = await _fleetUpdateGate.GetPrimaryGateAsync(installs, cancellation);

        if (gate.IsOpen)
        {
            // `force` is the result of `HasInstallBelow` for the current version.
            await CheckForNewVersionIfAllowed(version, installs.HasInstallBelow(version), cancellation);
        }

        // Registration runs whether the gate is open or closed.
        await MakePrimaryVersionAvailable(installs, gate, cancellation);

        if (gate.IsOpen)
        {
            // An open gate clears the timer, so the next time the gate closes, the wait is
            // measured from that moment.
            _heldBack = null;
        }
        else
        {
            await HandleGateTransitionAsync(gate, version, cancellation);
        }

        return gate.IsOpen;
    }

    /// <summary>
    /// Runs while the gate is closed. Failed servers take precedence: they produce an "Aborted"
    /// entry and stop the timer. Otherwise the wait is timed and may produce a warning.
    /// </summary>
    private async Task HandleGateTransitionAsync(PrimaryGate gate, string currentVersion,
        CancellationToken cancellation)
    {
        _logger.LogInformation(
            "Waiting for the non-primary servers to finish updating before moving past {@currentVersion}",
            currentVersion);

        // The checking state is reset on every pass with a closed gate.
        await _autoUpdateConfigRepository.ResetCheckingForUpdates(cancellation);

        if (gate.FailedServers.Count > 0)
        {
            await _autoUpdateHistoryManager.AddHistoryOnce("Aborted", currentVersion,
                $"Auto-update is paused: {string.Join(", ", gate.FailedServers)} could not update to {currentVersion}. " +
                "Resolve the cause and use \"Update now\", or update these servers manually.", cancellation);
            // Cleared so that the wait is timed from scratch once the failure is resolved and
            // servers are only waiting.
            _heldBack = null;
            return;
        }

        await DegradeWarningIfPrimaryAlreadyWaitingTooLongAsync(gate, currentVersion, cancellation);
    }

    /// <summary>
    /// Approves the install right before it happens. The primary server asks the gate again with
    /// the reloaded list. A non-primary server asks whether it may install this exact version.
    /// </summary>
    private async Task<bool> MayInstallAsync(bool isPrimary, AllMiletraInstallations installs, string version,
        CancellationToken cancellation)
    {
        if (isPrimary)
        {
            PrimaryGate gate = await _fleetUpdateGate.GetPrimaryGateAsync(installs, cancellation);

            if (gate.IsOpen)
            {
                return true;
            }

            _logger.LogInformation(
                "Not installing {Version} yet: a non-primary server started updating while the files were prepared.",
                version);
            return false;
        }

        // False means the primary server left this version or is updating to another one, as the
        // log below states.
        if (await _fleetUpdateGate.MaySecondaryInstallAsync(installs, version, cancellation))
        {
            return true;
        }

        _logger.LogInformation(
            "Not installing {Version}: the primary server is no longer on it or is updating to another version.",
            version);
        return false;
    }

    /// <summary>
    /// Times how long the same set of servers has held the primary server back. Example: if the
    /// longest gap between maintenance windows is 6 days, the timeout is 7 days. When the same list
    /// is seen 7 days after `FirstSeen`, a warning is written that shows "7".
    /// </summary>
    private async Task DegradeWarningIfPrimaryAlreadyWaitingTooLongAsync(PrimaryGate gate, string version,
        CancellationToken cancellation)
    {
        // Sorting by machine name, ignoring case, means a different order from the gate does not
        // count as a change and restart the timer.
        string waitingFor = string.Join(", ",
            gate.WaitingFor.OrderBy(a => a.MachineName, StringComparer.OrdinalIgnoreCase)
                .Select(a => a.MachineName + " (" + a.Version + ")"));
        // The timer uses database time, matching the time zone refreshed at the start of each
        // pass.
        DateTime now = _dateTimeService.GetDatabaseDateTime();

        // The timer keeps running only while no server is installing and the waiting list is
        // unchanged. Anything else falls through and restarts it.
        if (!gate.Installing && _heldBack is { } heldBack &&
            string.Equals(heldBack.WaitingFor, waitingFor, StringComparison.OrdinalIgnoreCase))
        {
            AutoUpdateConfig config = await _autoUpdateConfigRepository.GetConfigAsync(cancellation);
            TimeSpan? longestGap = MaintenanceSchedule.LongestGapBetweenWindows(config);
            // Without a gap between windows, no warning is written, and `FirstSeen` is kept for
            // later passes.
            if (longestGap is not { } gap)
            {
                return;
            }

            TimeSpan heldBackTimeout = gap + PrimaryHeldBackWarningTimeout;

            if (now - heldBack.FirstSeen >= heldBackTimeout)
            {
                // Every pass past the timeout calls this again. Preventing duplicate entries is
                // left to `AddHistoryOnce`.
                await _autoUpdateHistoryManager.AddHistoryOnce("Aborted", version,
                    $"Auto-update is waiting: {waitingFor} have not reached {version} for more than {heldBackTimeout.TotalDays:0} days. " +
                    "The primary server installs newer versions once they have. " +
                    "Check that auto-update runs on these servers, or update them manually.", cancellation);
            }

            return;
        }

        // Starts or restarts the timer with the current list and database time.
        _heldBack = (waitingFor, now);
    }

    /// <summary>
    /// Works only with the connection string cached under "conn", and skips silently without it.
    /// Errors are logged, except during cancellation, when they propagate to the caller.
    /// </summary>
    private async Task MakePrimaryVersionAvailable(AllMiletraInstallations installs, PrimaryGate gate,
        CancellationToken cancellation)
    {
        if (!_cache.TryGetValue("conn", out string? connectionString) || string.IsNullOrEmpty(connectionString))
        {
            return;
        }

        try
        {
            await _primaryVersionRegistration.RunAsync(installs, gate,
                new SqlConnectionStringBuilder(connectionString), cancellation);
        }
        catch (Exception e) when (!cancellation.IsCancellationRequested)
        {
            _logger.LogError(e, "Error during MakePrimaryVersionAvailable");
        }
    }

    private async Task ClearCompletedUpdateAsync(string version, AllMiletraInstallations installs,
        CancellationToken cancellation)
    {
        // Every server name in the list must have a successful install before the version's update
        // entry is removed.
        if (await _autoUpdateHistoryManager.GetAllInstallsSuccessful(installs.GetServerNames(), version, cancellation))
        {
            await _autoUpdateVersionRepository.RemoveUpdateAsync(version, cancellation);
        }
    }

    private async Task CompleteUpdateIfDoneAsync(string version, AllMiletraInstallations installs,
        CancellationToken cancellation)
    {
        // A failed install also counts here, so the user trigger is switched off once every server
        // has finished either way.
        if (await _autoUpdateHistoryManager.GetAllInstallsDoneOrFailed(installs.GetServerNames(), version, cancellation))
        {
            await _autoUpdateConfigRepository.DisableTriggered(cancellation);
            _autoUpdateHistoryManager.ObserveUserTrigger(false);
        }
    }

    /// <summary>
    /// Returns whether this server's update files are ready. The primary server downloads them and,
    /// on a distributed setup, makes sure the database has them. A non-primary server uses files on
    /// disk or fetches them from the database.
    /// </summary>
    private async Task<bool> PrepareDownloadAsNeededAsync(
        StartUpdateInformation startInfo,
        AllMiletraInstallations installs,
        CancellationToken cancellation)
    {
        try
        {
            if (installs.IsThisMachineThePrimaryServer())
            {
                // `IsDistributed` is passed as `filesPresent`, so a distributed setup also copies
                // the download into the database.
                bool prepared = await DownloadUpdateAsync(startInfo, installs.IsDistributed, cancellation);
                if (!installs.IsDistributed)
                {
                    // On a single server the download result alone decides.
                    return prepared;
                }

                AutoUpdateContext context = await _dbContextFactory.CreateDbContextAsync(cancellation);
                string? connectionString = context.Database.GetConnectionString();
                var dbConnectionString = new SqlConnectionStringBuilder(connectionString);

                // The database copy is only added when it is missing. Failing to add it makes the
                // result false, even when the download succeeded.
                if (!await _autoUpdateFileManager.FilesExistsInDbForVersion(startInfo, cancellation) &&
                    !await _autoUpdateFileManager.AddFilesToDb(startInfo.AutoUpdateVersion, dbConnectionString, cancellation))
                {
                    return false;
                }

                return prepared;
            }

            // Files on disk are checked first, and the database fetch is tried only when they are
            // absent.
            return _autoUpdateFileManager.FilesExistOnDiskForVersion(startInfo.AutoUpdateVersion) ||
                   await _autoUpdateFileManager.GetFromDB(startInfo, cancellation);
        }
        catch (Exception e)
        {
            // Any exception counts as "not ready", which leads `StartUpdateAsync` to the
            // completion check instead of installing.
            _logger.LogError(e, "Error occurred while verifying update files");
            return false;
        }
    }

    /// <summary>
    /// A failed download returns false without touching the database. When `filesPresent` is true,
    /// the files must also be added to the database.
    /// </summary>
    private async Task<bool> DownloadUpdateAsync(StartUpdateInformation startInfo, bool filesPresent,
        CancellationToken cancellation)
    {
        Result downloaded = await _downloadNewVersionService.ExecuteAsync(startInfo.AutoUpdateVersion, cancellation);
        if (!downloaded.IsSuccess)
        {
            return false;
        }

        return !filesPresent || await AddFilesToDbAsync(startInfo, cancellation);
    }

    /// <summary>
    /// Takes the connection string from a new `AutoUpdateContext`, not from the "conn" cache entry.
    /// </summary>
    private async Task<bool> AddFilesToDbAsync(StartUpdateInformation startInfo, CancellationToken cancellation)
    {
        AutoUpdateContext context = await _dbContextFactory.CreateDbContextAsync(cancellation);
        string? connectionString = context.Database.GetConnectionString();
        var dbConnectionString = new SqlConnectionStringBuilder(connectionString);
        return await _autoUpdateFileManager.AddFilesToDb(startInfo.AutoUpdateVersion, dbConnectionString, cancellation);
    }

    /// <summary>
    /// Sends the status using the connection string of a new `AutoUpdateContext`.
    /// </summary>
    private async Task PhoneHome(string version, string message, string status, CancellationToken cancellation)
    {
        AutoUpdateContext context = await _dbContextFactory.CreateDbContextAsync(cancellation);
        string? connectionString = context.Database.GetConnectionString();
        var dbConnectionString = new SqlConnectionStringBuilder(connectionString);
        await _phoneHome.SendPhoneHomeAsync(version, message, status, dbConnectionString, cancellation);
    }

    /// <summary>
    /// True also when the primary server is missing from the list, so a non-primary server keeps
    /// waiting instead of installing. Versions are compared with `FleetUpdateGate.IsSameVersion`.
    /// </summary>
    private bool IsNotOnPrimaryVersion(string secondaryVersion, AllMiletraInstallations miletraInstallations)
    {
        MiletraInstall? primaryServerInfo = miletraInstallations.GetPrimary();
        if (primaryServerInfo == null)
        {
            _logger.LogWarning("Primary server name '{PrimaryServer}' not found in list of installs",
                miletraInstallations.PrimaryServer);

            return true;
        }

        return !FleetUpdateGate.IsSameVersion(primaryServerInfo.Version, secondaryVersion);
    }
}
