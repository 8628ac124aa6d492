/*
 * Decides when to ask a version API for new releases. It fetches the newest on-premises and
 * network-discovery releases, validates each response, and records on-premises versions through
 * the version repository. ShouldCheckForNewVersionAsync gates ExecuteAsync: it answers false while
 * the continue-update flag is raised, true when the stored config requests a check, and otherwise
 * true once the configured interval since the last check has passed. ExecuteAsync compares the
 * API's latest on-premises release with the stored and installed versions, then stamps the
 * last-check time. RegisterVersionAsync and GetNewestItVersionAsync are separate entry points that
 * reuse the same validation and mapping helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FluentResults;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.Domain.CommunicationMessages;
using Miletra.OnPremise.AutoUpdate.ISA;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Miletra.OnPremise.AutoUpdate.Utilities;
using Miletra.OnPremise.AutoUpdate.Configuration.Options;
using Miletra.OnPremise.AutoUpdate.IBL.Helper;
using Miletra.OnPremise.AutoUpdate.Utilities.ExtensionMethods;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Constants = Miletra.OnPremise.AutoUpdate.Utilities.Constants;
using Miletra.OnPremise.AutoUpdate.IBL.Update;

namespace Miletra.OnPremise.AutoUpdate.Service;

public class CheckForNewVersion : ICheckForNewVersion
{
    private readonly IVersionApiServiceAgent _versionApiServiceAgent;
    private readonly IAutoUpdateVersionRepository _autoUpdateVersionRepository;
    private readonly IAutoUpdateConfigRepository _autoUpdateConfigRepository;
    private readonly ILogger<CheckForNewVersion> _logger;
    private readonly IDateTimeService _dateTimeService;
    private readonly IAutoUpdateHistoryRepository _autoUpdateHistoryRepository;
    /// <summary>
    /// Only read here through PeekContinueUpdateFlag; this class never changes the flag.
    /// </summary>
    private readonly IContinueUpdateFlag _continueUpdateFlag;
    /// <summary>
    /// CurrentValue is read on every IsTimeToCheck call, so a reloaded VersionCheckInterval applies
    /// without rebuilding this service.
    /// </summary>
    private readonly IOptionsMonitor<AppSettings> _appSettings;

    public CheckForNewVersion(
        IVersionApiServiceAgent versionApiServiceAgent,
        IAutoUpdateVersionRepository autoUpdateVersionRepository,
        IAutoUpdateConfigRepository autoUpdateConfigRepository,
        ILogger<CheckForNewVersion> logger,
        IDateTimeService dateTimeService,
        IAutoUpdateHistoryRepository autoUpdateHistoryRepository,
        IContinueUpdateFlag continueUpdateFlag,
        IOptionsMonitor<AppSettings> appSettings)
    {
        _versionApiServiceAgent = versionApiServiceAgent;
        _autoUpdateVersionRepository = autoUpdateVersionRepository;
        _autoUpdateConfigRepository = autoUpdateConfigRepository;
        _logger = logger;
        _dateTimeService = dateTimeService;
        _autoUpdateHistoryRepository = autoUpdateHistoryRepository;
        _continueUpdateFlag = continueUpdateFlag;
        _appSettings = appSettings;
    }

    /// <summary>
    /// The order of checks matters: a raised continue-update flag wins even over an explicit check
    /// request, and a missing config row means no check at all rather than an immediate one.
    /// </summary>
    public async Task<bool> ShouldCheckForNewVersionAsync(CancellationToken stoppingToken)
    {
        if (_continueUpdateFlag.PeekContinueUpdateFlag())
        {
            return false;
        }

        AutoUpdateConfig? config = await _autoUpdateConfigRepository.GetConfigAsync(stoppingToken);
        if (config == null)
        {
            return false;
        }

        // An explicit request from the stored config skips the interval check entirely.
        if (config.IsFetcherCheckingForUpdates)
        {
            return true;
        }

        return IsTimeToCheck(config);
    }


    /// <summary>
    /// SetLastCheck runs only when the lookup returns without throwing. The Result it returns is
    /// not inspected, so an API failure or an invalid response still records the last check, and
    /// the next check waits a full interval.
    /// </summary>
    public async Task ExecuteAsync(string currentVersion, bool keepCurrentVersion, CancellationToken stoppingToken)
    {
        _logger.LogInformation("Start check for new version.");
        try
        {
            await GetNewestOnPremisesVersion(currentVersion, keepCurrentVersion, stoppingToken);
            await _autoUpdateConfigRepository.SetLastCheck(stoppingToken);
        }
        catch (OperationCanceledException ex) when (stoppingToken.IsCancellationRequested)
        {
            // The filter on the catch clause means only a cancellation that arrives while
            // stoppingToken is cancelled ends up here; any other OperationCanceledException goes
            // to the general handler below. No reset is attempted on this path.
            _logger.LogError(ex, "Cancellation received.");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "An unexpected error occurred in {@VersionService}.", nameof(CheckForNewVersion));
            // Asks the config repository to reset the checking-for-updates request after a
            // failure. While that request stays set, ShouldCheckForNewVersionAsync answers true on
            // every call without waiting for the interval.
            await TryResetCheckingForUpdates(stoppingToken);
        }
    }

    /// <summary>
    /// Swallows and logs its own failure so that an error while resetting cannot escape from
    /// ExecuteAsync's catch block.
    /// </summary>
    private async Task TryResetCheckingForUpdates(CancellationToken stoppingToken)
    {
        try
        {
            await _autoUpdateConfigRepository.ResetCheckingForUpdates(stoppingToken);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Could not reset the check for updates request.");
        }
    }

    /// <summary>
    /// Has three outcomes: a failed Result carrying the API errors, a successful Result with no
    /// value when the API returns nothing or an invalid response, and a successful Result with the
    /// mapped version. No comparison with an installed version is made here; "new" means only the
    /// latest version the API reports.
    /// </summary>
    public async Task<Result<AutoUpdateVersion>> GetNewestItVersionAsync(CancellationToken stoppingToken)
    {
        Result<VersionApiVersion> itResult = await _versionApiServiceAgent.GetLatestIt(stoppingToken);
        if (!itResult.IsSuccess)
        {
            _logger.LogInformation("No new {MiletraNetworkDiscovery} version found.", Constants.MiletraNetworkDiscovery);
            return Result.Fail(itResult.Errors);
        }

        // Reading Value is safe here because the failure case has already returned.
        VersionApiVersion? version = itResult.Value;
        if (version is null)
        {
            _logger.LogInformation("No new {MiletraNetworkDiscovery} version found.", Constants.MiletraNetworkDiscovery);
            return Result.Ok();
        }

        (bool valid, IEnumerable<string> errors) = Valid(version, "it");
        // Unlike an API failure, an invalid response is logged and reported as success with no
        // value, so callers cannot tell it apart from "nothing found" except through the log.
        if (!valid)
        {
            _logger.LogError("Invalid {MiletraNetworkDiscovery} version response: {Errors}", Constants.MiletraNetworkDiscovery, string.Join(", ", errors));
            return Result.Ok();
        }

        // Valid with "it" has already guaranteed IT metadata with a non-empty installer list,
        // which CreateIt relies on.
        AutoUpdateVersion autoUpdateVersion = CreateIt(version);
        _logger.LogInformation("Found new {MiletraNetworkDiscovery} version: {@Version}.", Constants.MiletraNetworkDiscovery, version.Version);
        return Result.Ok(autoUpdateVersion);
    }

    /// <summary>
    /// The repository is consulted first, so a version that is already stored is returned without
    /// calling the API. Otherwise the version is fetched, validated, checked against the requested
    /// version string, stored with IsManualInstallationRequired set, and then read back.
    /// </summary>
    public async Task<Result<AutoUpdateVersion>> RegisterVersionAsync(string version, CancellationToken stoppingToken)
    {
        AutoUpdateVersion? storedVersion = await _autoUpdateVersionRepository.GetUpdateVersionWithSubComponentsAsync(version, stoppingToken);
        if (storedVersion is not null)
        {
            return Result.Ok(storedVersion);
        }

        Result<VersionApiVersion?> apiResult = await _versionApiServiceAgent.GetOnPremisesVersion(version, stoppingToken);
        if (apiResult.IsFailed)
        {
            return Result.Fail<AutoUpdateVersion>(apiResult.Errors);
        }

        VersionApiVersion? apiVersion = apiResult.ValueOrDefault;
        if (apiVersion is null)
        {
            // The nullable type argument lets a success carry null: the API answered, but it knows
            // no such version. Nothing is stored in this case.
            return Result.Ok<AutoUpdateVersion?>(null);
        }

        (bool valid, IEnumerable<string> errors) = Valid(apiVersion, "onpremise");
        if (!valid)
        {
            string error = string.Join(", ", errors);
            _logger.LogError("Invalid on premises version response for {Version}: {Errors}", version, error);
            return Result.Fail<AutoUpdateVersion>($"Invalid version API response: {error}");
        }

        // Example: when asked for "2.4.0", an answer of "2.5.0" fails here and nothing is stored.
        // Case is ignored, so "2.4.0" and "2.4.0" differing only in letter case pass.
        if (!string.Equals(apiVersion.Version, version, StringComparison.OrdinalIgnoreCase))
        {
            _logger.LogError("The version API answered {Answered} when asked for {Version}", apiVersion.Version, version);
            return Result.Fail<AutoUpdateVersion>($"The version API answered {apiVersion.Version} when asked for {version}.");
        }

        AutoUpdateVersion newerAutoUpdateVersion = CreateOnPremises(apiVersion);
        // Set after mapping because CreateOnPremises always writes false; only versions registered
        // through this method carry the flag.
        newerAutoUpdateVersion.IsManualInstallationRequired = true;

        await _autoUpdateVersionRepository.AddUpdateVersionAsync(newerAutoUpdateVersion, stoppingToken);
        _logger.LogInformation("Stored on premises version {Version} so the other servers can follow the primary server.", version);
        // Reads the version back instead of returning newerAutoUpdateVersion, so the caller gets
        // the record as the repository loads it, together with its subcomponents.
        return Result.Ok(await _autoUpdateVersionRepository.GetUpdateVersionWithSubComponentsAsync(version, stoppingToken));
    }

    /// <summary>
    /// Reconciles three versions: the API's latest, the newest stored update, and the installed
    /// currentVersion. A stored version newer than the API's latest is dropped unless it has
    /// history. An equal stored version ends the run. Otherwise the latest is added when it is
    /// higher than currentVersion, and older stored versions are pruned.
    /// </summary>
    private async Task<Result> GetNewestOnPremisesVersion(string currentVersion, bool keepCurrentVersion, CancellationToken stoppingToken)
    {
        Result<VersionApiVersion?> latestOnPremisesResult = await _versionApiServiceAgent.GetLatestOnPremises(stoppingToken);
        if (latestOnPremisesResult.IsFailed)
        {
            _logger.LogInformation("No new on premises version found");
            return Result.Fail(latestOnPremisesResult.Errors);
        }

        VersionApiVersion? latestOnPremises = latestOnPremisesResult.Value;
        if (latestOnPremises is null)
        {
            _logger.LogInformation("No new on premises version found");
            return Result.Ok();
        }

        (bool valid, IEnumerable<string> errors) = Valid(latestOnPremises, "onpremise");
        if (!valid)
        {
            _logger.LogError("Invalid on premises version response: {errors}", string.Join(", ", errors));
            return Result.Ok();
        }
        // Validation guarantees that this string is non-blank and parses as System.Version.
        string latestVersionOnPremises = latestOnPremises.Version;

        AutoUpdateVersion? newestVersionUpdate = await _autoUpdateVersionRepository.GetNewestUpdateVersionAsync(stoppingToken);
        if (newestVersionUpdate is not null)
        {
            // A negative result means the API's latest is lower than the stored version. Example:
            // the API reports 3.1.0 while 3.2.0 is stored.
            Result<int> newestCompareResult = VersionUtils.CompareVersions(latestVersionOnPremises, newestVersionUpdate.Version);
            if (newestCompareResult.IsFailed)
            {
                _logger.LogError("Failed to compare on premises versions. {Reasons}", newestCompareResult.Reasons);
                return Result.Fail("Failed to compare on premises versions.");
            }

            // A positive result falls through: the stored, older entry stays until the pruning
            // below, whose bound lies just under the newly added version.
            int newestCompareNumber = newestCompareResult.Value;
            if (newestCompareNumber < 0)
            {
                _logger.LogInformation("On premises version found is older than the latest version in the database.");
                // When history exists for the stored version, the method returns without adding
                // the API's version and without comparing against currentVersion.
                if (await _autoUpdateHistoryRepository.Any(newestVersionUpdate.Version, stoppingToken))
                {
                    _logger.LogInformation(
                        "On premises version {Version} already has history. Keeping the version in the database.",
                        newestVersionUpdate.Version);
                    return Result.Ok();
                }

                // Once the stored newer entry is removed, the API's latest is treated as the
                // candidate in the steps below.
                await _autoUpdateVersionRepository.RemoveUpdateAsync(newestVersionUpdate.Version, stoppingToken);
            }
            else if (newestCompareNumber == 0)
            {
                // An equal version is already stored, so nothing is added or pruned.
                _logger.LogInformation("On premises version found is already ready to be installed.");
                return Result.Ok();
            }
        }

        // Example: with currentVersion 3.0.0 and a latest of 3.1.0, the value is true, and the new
        // version is added and older ones are pruned.
        Result<bool> updateCompareResult = VersionUtils.IsNewVersionHigher(currentVersion, latestVersionOnPremises);
        if (updateCompareResult.IsFailed)
        {
            _logger.LogError("Failed to compare on premises versions. {Reasons}", updateCompareResult.Reasons);
            return Result.Fail("Failed to compare on premises versions.");
        }

        if (updateCompareResult.Value)
        {
            AutoUpdateVersion newVersion = CreateOnPremises(latestOnPremises);
            await _autoUpdateVersionRepository.AddUpdateVersionAsync(newVersion, stoppingToken);
            _logger.LogInformation("Found new on premises version: {@Version}.", latestOnPremises);
            // long.Parse throws when VersionSortable is not numeric; ExecuteAsync's general
            // handler catches that. Subtracting one keeps the new entry out of the removed range.
            // For example, a sortable value of 5000 clears up to 4999.
            long versionToClearTo = long.Parse(newVersion.VersionSortable) - 1;
            // When keepCurrentVersion is set, the installed version's record survives the pruning
            // for servers that still need it.
            if (keepCurrentVersion)
            {
                await _autoUpdateVersionRepository.RemoveUpdateAsync(versionToClearTo, currentVersion, stoppingToken);
                _logger.LogInformation(
                    "On premises versions older than {@Version} removed, except {CurrentVersion} that other servers still need.",
                    latestOnPremises,
                    currentVersion);
            }
            else
            {
                await _autoUpdateVersionRepository.RemoveUpdateAsync(versionToClearTo, stoppingToken);
                _logger.LogInformation("On premises versions older than {@Version} removed.", latestOnPremises);
            }
        }
        else
        {
            _logger.LogInformation("No new on premises version found. Version {CurrentVersion} is up to date.", currentVersion);
        }

        return Result.Ok();
    }

    /// <summary>
    /// Precondition: the "it" validation has passed, because the null-forgiving access to Versions
    /// throws on any other metadata. When no installer matches, the result still carries the
    /// version, hash and overall size, but with empty download URL, file name and description.
    /// </summary>
    private static AutoUpdateVersion CreateIt(VersionApiVersion version)
    {
        // Only the first matching installer is used; any further matches are ignored.
        Installer? it = ((version.MetadataDeserialized as VersionApiItMetadata)?.Versions)!.Installers.FirstOrDefault(IsValidItInstaller);

        if (it == null)
        {
            return new AutoUpdateVersion
            {
                Version = version.Version,
                VersionSortable = VersionUtils.GetVersionSortable(version.Version),

                Description = string.Empty,
                IsManualInstallationRequired = false,
                Hash = version.Sha256 ?? string.Empty,
                DownloadUrl = string.Empty,
                FileSizeInBytes = version.SizeInBytes,
                FileName = string.Empty,
                SchemaVersion = string.Empty,
                Subcomponents = new List<AutoUpdateSubcomponent>()
            };
        }

        // Here the size comes from the chosen installer, not from the version's overall
        // SizeInBytes.
        return new AutoUpdateVersion
        {
            Version = version.Version,
            VersionSortable = VersionUtils.GetVersionSortable(version.Version),

            Description = it.Type ?? string.Empty,
            IsManualInstallationRequired = false,
            Hash = version.Sha256 ?? string.Empty,
            DownloadUrl = it.Cdn ?? string.Empty,
            FileSizeInBytes = it.FileSizeInBytes,
            FileName = it.Name ?? string.Empty,
            SchemaVersion = string.Empty,
            Subcomponents = new List<AutoUpdateSubcomponent>()
        };
    }

    /// <summary>
    /// All three comparisons are exact and case-sensitive; "EXE" or "win-X64" would not match.
    /// </summary>
    private static bool IsValidItInstaller(Installer? installer) =>
        installer != null &&
        installer.Format == "exe" &&
        installer.Type == "windows-network-discovery-installer-exe" &&
        installer.Rid == "win-x64";

    /// <summary>
    /// Null or missing metadata maps to empty strings and an empty subcomponent list rather than
    /// throwing. Validated input contains no null subcomponent entries, which the Select depends
    /// on, since it reads o.Name directly.
    /// </summary>
    private static AutoUpdateVersion CreateOnPremises(VersionApiVersion version)
    {
        string sortableVersion = VersionUtils.GetVersionSortable(version.Version);
        VersionApiOnPremisesMetadata? metadata = version.MetadataDeserialized as VersionApiOnPremisesMetadata;
        var newVersion = new AutoUpdateVersion
        {
            Version = version.Version,
            VersionSortable = sortableVersion,
            Description = string.Empty,
            IsManualInstallationRequired = false,
            DownloadUrl = metadata?.InstallerUrl ?? string.Empty,
            FileName = metadata?.FileName ?? string.Empty,
        };
        newVersion.Hash = version.Sha256 ?? string.Empty;
        newVersion.FileSizeInBytes = version.SizeInBytes;
        // Combines the main package with every subcomponent; see CalculateSpaceRequiredInMb.
        newVersion.SpaceRequiredInMb = CalculateSpaceRequiredInMb(version);
        newVersion.SchemaVersion = metadata?.SchemaVersion ?? string.Empty;
        newVersion.Subcomponents = metadata?.SubComponents?
                                                     .Select(o => new AutoUpdateSubcomponent
                                                     {
                                                         Name = o.Name,
                                                         Version = o.Version,
                                                         Component = o.Component,
                                                         Hash = o.Hash,
                                                         Url = o.Url,
                                                         FileName = o.FileName,
                                                         FileSizeInBytes = o.FileSize
                                                     }).ToList() ?? new List<AutoUpdateSubcomponent>();
        return newVersion;
    }

    /// <summary>
    /// Each size is converted to megabytes separately before summing, so any rounding in
    /// BytesToMegabytes happens once per file. For other metadata types, only the main package size
    /// counts.
    /// </summary>
    private static int CalculateSpaceRequiredInMb(VersionApiVersion version)
    {
        int totalMb = Utils.BytesToMegabytes(version.SizeInBytes);
        if (version.MetadataDeserialized is VersionApiOnPremisesMetadata metadata)
        {
            // An empty or null list gives the same result the loop would; this is just an early
            // exit.
            if (metadata.SubComponents is null || metadata.SubComponents.Count == 0)
            {
                return totalMb;
            }

            foreach (SubComponent subComponent in metadata.SubComponents)
            {
                totalMb += Utils.BytesToMegabytes(subComponent.FileSize);
            }
        }
        return totalMb;
    }

    /// <summary>
    /// Collects every error instead of stopping at the first. Version.TryParse needs two to four
    /// numeric parts, so "3.1.0" passes and "3.1.0-beta" fails.
    /// </summary>
    private static (bool valid, IEnumerable<string> errors) Valid(VersionApiVersion version, string expectedAudience)
    {
        var errors = new List<string>();

        if (string.IsNullOrWhiteSpace(version.Version))
        {
            errors.Add("Version is missing.");
        }
        else if (!Version.TryParse(version.Version, out _))
        {
            errors.Add("Version is in an invalid format.");
        }

        if (string.IsNullOrWhiteSpace(version.Sha256))
        {
            errors.Add("SHA256 is missing.");
        }

        // Any audience other than these two gets only the common version and hash checks.
        switch (expectedAudience)
        {
            case "onpremise":
                AddOnPremisesErrors(version, errors);
                break;
            case "it":
                AddItErrors(version, errors);
                break;
        }

        return (errors.Count == 0, errors);
    }

    /// <summary>
    /// A wrong metadata type stops further checks, because the fields below exist only on the
    /// on-premises type. A null subcomponent list is allowed, but each entry in a present list must
    /// be complete.
    /// </summary>
    private static void AddOnPremisesErrors(VersionApiVersion version, List<string> errors)
    {
        if (version.MetadataDeserialized is not VersionApiOnPremisesMetadata metadata)
        {
            errors.Add("Metadata is not of type VersionApiOnPremisesMetadata.");
            return;
        }

        if (string.IsNullOrWhiteSpace(metadata.InstallerUrl))
        {
            errors.Add("Installer URL is missing in the metadata.");
        }

        if (string.IsNullOrWhiteSpace(metadata.FileName))
        {
            errors.Add("File name is missing in the metadata.");
        }

        if (string.IsNullOrWhiteSpace(metadata.SchemaVersion))
        {
            errors.Add("Schema version is missing in the metadata.");
        }

        if (metadata.SubComponents is not null)
        {
            foreach (var sub in metadata.SubComponents)
            {
                AddSubComponentErrors(sub, errors, true);
            }
        }
    }

    /// <summary>
    /// Each early return guards the next check, which would dereference what the previous check
    /// found missing.
    /// </summary>
    private static void AddItErrors(VersionApiVersion version, List<string> errors)
    {
        if (version.MetadataDeserialized is not VersionApiItMetadata metadata)
        {
            errors.Add("Metadata is not of type VersionApiItMetadata.");
            return;
        }

        if (metadata.Versions is null)
        {
            errors.Add("Versions is missing in the metadata.");
            return;
        }

        if (metadata.Versions.Installers.IsNullOrEmpty())
        {
            errors.Add("No installers found in the metadata.");
            return;
        }

        // Every installer is validated, not only the one CreateIt later picks, so one incomplete
        // unrelated installer makes the whole response invalid.
        metadata.Versions.Installers.ToList().ForEach(i => AddItInstallerErrors(i, errors));
    }


    /// <summary>
    /// Type, Cdn and Rid are checked only for null, so empty strings pass; the other string fields
    /// must not be blank.
    /// </summary>
    private static void AddItInstallerErrors(Installer installer, List<string> errors)
    {
        if (string.IsNullOrWhiteSpace(installer.Name))
        {
            errors.Add("Installer name is missing.");
        }

        if (installer.Type == null)
        {
            errors.Add("Installer type is missing.");
        }

        if (installer.Cdn == null)
        {
            errors.Add("Installer CDN is missing.");
        }

        if (string.IsNullOrWhiteSpace(installer.Version))
        {
            errors.Add("Installer version is missing.");
        }

        if (installer.Rid == null)
        {
            errors.Add("Installer RID is missing.");
        }

        if (string.IsNullOrWhiteSpace(installer.Format))
        {
            errors.Add("Installer format is missing.");
        }

        if (string.IsNullOrWhiteSpace(installer.Checksum))
        {
            errors.Add("Installer checksum is missing.");
        }

        // A size of zero or less is reported as missing.
        if (installer.FileSizeInBytes <= 0)
        {
            errors.Add("Installer file size is missing.");
        }
    }

    /// <summary>
    /// The mandatory flag only affects a null entry; a present entry is always checked field by
    /// field.
    /// </summary>
    private static void AddSubComponentErrors(SubComponent? subComponent, List<string> errors, bool mandatory)
    {
        if (subComponent is null)
        {
            if (mandatory)
            {
                errors.Add("Sub component is missing.");
            }

            return;
        }

        if (string.IsNullOrWhiteSpace(subComponent.Name))
        {
            errors.Add("Sub component name is missing.");
        }

        if (string.IsNullOrWhiteSpace(subComponent.Version))
        {
            errors.Add("Sub component version is missing.");
        }

        if (string.IsNullOrWhiteSpace(subComponent.Component))
        {
            errors.Add("Sub component component is missing.");
        }

        if (string.IsNullOrWhiteSpace(subComponent.Hash))
        {
            errors.Add("Sub component hash is missing.");
        }

        if (string.IsNullOrWhiteSpace(subComponent.Url))
        {
            errors.Add("Sub component URL is missing.");
        }

        if (string.IsNullOrWhiteSpace(subComponent.FileName))
        {
            errors.Add("Sub component file name is missing.");
        }

        if (subComponent.FileSize <= 0)
        {
            errors.Add("Sub component file size is missing.");
        }
    }

    /// <summary>
    /// A config that has never recorded a check falls back to DateTime.MinValue, which yields a
    /// huge elapsed time, so the answer is true. Example: with a one-hour interval and a last check
    /// at 10:00, the answer at 10:59 is false and at 11:00 is true, because the comparison is
    /// &gt;=. An interval of zero or less makes every call true.
    /// </summary>
    private bool IsTimeToCheck(AutoUpdateConfig config)
    {
        DateTime now = _dateTimeService.GetDatabaseDateTime();
        DateTime lastTimeCheckedForUpdates = config.LastTimeCheckedForUpdates ?? DateTime.MinValue;
        TimeSpan elapsed = now - lastTimeCheckedForUpdates;
        TimeSpan interval = _appSettings.CurrentValue.VersionCheckInterval;
        return elapsed >= interval;
    }
}
