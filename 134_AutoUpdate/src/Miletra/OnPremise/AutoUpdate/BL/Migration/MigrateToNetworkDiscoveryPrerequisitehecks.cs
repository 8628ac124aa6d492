/*
 * Runs a fixed series of prerequisite checks before migrating an on-premises installation to
 * network discovery, records a status per check on one shared result object and persists that
 * result. CheckPrerequisites creates the result and passes it to each private check in turn. Each
 * check sets only its own field to Failure and logs, so a check that reports Failure does not stop
 * the later ones. The checks cover the database schema and tables, the number of installs in use,
 * free disk space, the server TLS setting, reachability of the region's cloud endpoints, the
 * latest released version against the installed one, and whether network discovery is already
 * installed. After all checks, the end time is stamped and the result is stored through a
 * repository.
 */
using System.Net.NetworkInformation;
using System.Text.Json;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.IBL.Helper;
using Miletra.OnPremise.AutoUpdate.Domain.Migration;
using Miletra.OnPremise.AutoUpdate.Enum;
using Miletra.OnPremise.AutoUpdate.IBL.Migration;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Miletra.OnPremise.AutoUpdate.IPersistence.Queries;
using Miletra.OnPremise.AutoUpdate.ISA;
using Miletra.OnPremise.AutoUpdate.Configuration.Options;
using Miletra.OnPremise.AutoUpdate.Utilities;
using Miletra.OnPremise.AutoUpdate.Utilities.Exceptions;
using Miletra.OnPremise.AutoUpdate.Domain.CommunicationMessages;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Flurl;
using Flurl.Http;

namespace Miletra.OnPremise.AutoUpdate.BL.Migration;

public class MigrateToNetworkDiscoveryPrerequisitehecks : IMigrateToNetworkDiscoveryPrerequisitehecks
{
    /// <summary>
    /// Passed as a structured log parameter on every failure log and also handed to the URL
    /// checker, so related entries share one searchable prefix.
    /// </summary>
    private const string MigrationIssuePrefix = "Migration prerequisite issue:";
    private const string MigrationSuccessPrefix = "Migration prerequisite success:";
    /// <summary>
    /// Minimum free megabytes on the system drive, compared with strict less-than: 999 fails, 1000
    /// passes.
    /// </summary>
    private const int FreeSpaceForMigrationInMB = 1000;
    /// <summary>
    /// Compared against SystemConfig.SchemaVersion with strict less-than, so a schema version of
    /// 1150 fails and 1200 passes.
    /// </summary>
    private const int MinimumSchemaVersionForMigration = 1200;

    private readonly ILogger<MigrateToNetworkDiscoveryPrerequisitehecks> _logger;
    private readonly IMigrationDatabaseSchemaAvailable _migrationDatabaseSchemaAvailable;
    private readonly ICheckDiskSpaceForUpdate _checkDiskSpaceForUpdate;
    private readonly ISystemConfigRepository _systemConfigRepository;
    private readonly IRegistryMethods _registryMethods;
    private readonly IOptionsMonitor<AppSettings> _appSettingsOptions;
    private readonly ICloudConfigurationRepository _cloudConfigurationRepository;
    private readonly IUrlChecker _urlChecker;
    private readonly IVersionApiServiceAgent _versionApiServiceAgent;
    private readonly IMiletraInstallsManager _miletraInstallsManager;
    private readonly INetworkDiscoveryMigrationPrerequisitesRepository _networkDiscoveryMigrationPrerequisitesRepository;
    private readonly IDateTimeService _dateTimeService;
    /// <summary>
    /// Wraps the injected HttpClient and is used only by GetCloudUrls to download the multiregion
    /// configuration.
    /// </summary>
    private readonly FlurlClient _flurlClient;

    public MigrateToNetworkDiscoveryPrerequisitehecks(ILogger<MigrateToNetworkDiscoveryPrerequisitehecks> logger, IMigrationDatabaseSchemaAvailable migrationDatabaseSchemaAvailable, ICheckDiskSpaceForUpdate checkDiskSpaceForUpdate, ISystemConfigRepository systemConfigRepository, IRegistryMethods registryMethods, IOptionsMonitor<AppSettings> appSettingsOptions, HttpClient httpClient, ICloudConfigurationRepository cloudConfigurationRepository, IUrlChecker urlChecker, IVersionApiServiceAgent versionApiServiceAgent, IMiletraInstallsManager miletraInstallsManager, INetworkDiscoveryMigrationPrerequisitesRepository networkDiscoveryMigrationPrerequisitesRepository, IDateTimeService dateTimeService)
    {
        _logger = logger;
        _migrationDatabaseSchemaAvailable = migrationDatabaseSchemaAvailable;
        _checkDiskSpaceForUpdate = checkDiskSpaceForUpdate;
        _systemConfigRepository = systemConfigRepository;
        _registryMethods = registryMethods;
        _appSettingsOptions = appSettingsOptions;
        _cloudConfigurationRepository = cloudConfigurationRepository;
        _urlChecker = urlChecker;
        _versionApiServiceAgent = versionApiServiceAgent;
        _miletraInstallsManager = miletraInstallsManager;
        _networkDiscoveryMigrationPrerequisitesRepository = networkDiscoveryMigrationPrerequisitesRepository;
        _dateTimeService = dateTimeService;
        _flurlClient = new FlurlClient(httpClient);
    }

    public async Task<NetworkDiscoveryMigrationPrerequisitesResult> CheckPrerequisites(MiletraInstallation installation, CancellationToken stoppingToken)
    {
        // A single result instance is shared by every check below, and each check writes only its
        // own status property.
        NetworkDiscoveryMigrationPrerequisitesResult networkDiscoveryMigrationPrerequisitesResult = new NetworkDiscoveryMigrationPrerequisitesResult();

        // The checks run sequentially in this order. Those that report through the result keep
        // going after a Failure, but an exception thrown by an unguarded check ends the call
        // before anything is persisted.
        await CheckMinimumSchemaVersion(networkDiscoveryMigrationPrerequisitesResult, stoppingToken);
        await CheckScanServerCount(networkDiscoveryMigrationPrerequisitesResult, stoppingToken);
        CheckFreeSpace(networkDiscoveryMigrationPrerequisitesResult);
        CheckServerProtocols(networkDiscoveryMigrationPrerequisitesResult);
        // Exceptions from this check are caught inside CheckEndpointsReachability and turned into
        // a Urls Failure, so network or HTTP errors do not abort the run.
        await CheckEndpointsReachability(networkDiscoveryMigrationPrerequisitesResult, stoppingToken);
        await CheckMiletraVersion(networkDiscoveryMigrationPrerequisitesResult, installation, stoppingToken);
        CheckNetworkDiscoveryNotInstalled(networkDiscoveryMigrationPrerequisitesResult);

        if (networkDiscoveryMigrationPrerequisitesResult.Success)
        {
            _logger.LogInformation("{MigrationSuccessPrefix} All migration prerequisite checks returned successfully.", MigrationSuccessPrefix);
        }

        // The end time comes from the database clock service rather than the local clock, and it
        // is set just before saving so it covers all checks above.
        networkDiscoveryMigrationPrerequisitesResult.Ended = _dateTimeService.GetDatabaseDateTime();
        // Persists the outcome whether it passed or failed, so failed runs are recorded as well.
        await _networkDiscoveryMigrationPrerequisitesRepository.AddAsync(networkDiscoveryMigrationPrerequisitesResult, stoppingToken);

        return networkDiscoveryMigrationPrerequisitesResult;
    }

    private async Task CheckMinimumSchemaVersion(NetworkDiscoveryMigrationPrerequisitesResult result, CancellationToken stoppingToken)
    {
        // A missing config row and a too-low schema version both set the same MinimumSchemaVersion
        // field.
        SystemConfig? systemConfig = await _systemConfigRepository.GetSystemConfigAsync(stoppingToken);

        if (systemConfig == null)
        {
            _logger.LogDebug("{MigrationIssuePrefix} failed to retrieve config.", MigrationIssuePrefix);
            result.MinimumSchemaVersion = PrerequisiteResultStatus.Failure;
        }
        else if (systemConfig.SchemaVersion < MinimumSchemaVersionForMigration)
        {
            _logger.LogDebug(
                "{MigrationIssuePrefix} database schema version {SchemaVersion} is lower than the minimum required version {MinimumSchemaVersion}.",
                MigrationIssuePrefix,
                systemConfig.SchemaVersion,
                MinimumSchemaVersionForMigration
            );
            result.MinimumSchemaVersion = PrerequisiteResultStatus.Failure;
        }

        // Runs even when an earlier branch already failed, so the missing-tables case is still
        // logged. Any failure here also lands on MinimumSchemaVersion.
        if (!await DoesDbSupportMigration(stoppingToken))
        {
            _logger.LogDebug("{MigrationIssuePrefix} the necessary tables are not available in the database.", MigrationIssuePrefix);
            result.MinimumSchemaVersion = PrerequisiteResultStatus.Failure;
        }

        // Logs success only if none of the three conditions above set Failure.
        if (result.MinimumSchemaVersion != PrerequisiteResultStatus.Failure)
        {
            _logger.LogInformation("{MigrationSuccessPrefix} minimum schema version check passed.", MigrationSuccessPrefix);
        }
    }

    private void CheckFreeSpace(NetworkDiscoveryMigrationPrerequisitesResult result)
    {
        // Takes the root of the system directory, for example "C:\" from "C:\Windows\system32", so
        // free space is measured on the drive Windows runs from.
        string? rootPath = Path.GetPathRoot(Environment.SystemDirectory);

        if (rootPath == null)
        {
            _logger.LogDebug("{MigrationIssuePrefix} failed to retrieve the system directory path.", MigrationIssuePrefix);
            result.FreeSpace = PrerequisiteResultStatus.Failure;
            return;
        }

        (string driveLetter, int driveFreeSpace) = _checkDiskSpaceForUpdate.GetDriveFreeSpaceInMbForPath(rootPath);

        // With 850 MB free, 850 < 1000, so FreeSpace becomes Failure and the drive letter and both
        // figures are logged.
        if (driveFreeSpace < FreeSpaceForMigrationInMB)
        {
            _logger.LogDebug(
                "{MigrationIssuePrefix} insufficient disk space on drive {Drive}. Free space: {FreeSpace}MB, expected: {ExpectedFreeSpace}MB.",
                MigrationIssuePrefix,
                driveLetter,
                driveFreeSpace,
                FreeSpaceForMigrationInMB
            );
            result.FreeSpace = PrerequisiteResultStatus.Failure;
        }
        else
        {
            _logger.LogInformation(
                "{MigrationSuccessPrefix} free space check passed on drive {Drive}. Free space: {FreeSpace}MB.",
                MigrationSuccessPrefix,
                driveLetter,
                driveFreeSpace
            );
        }
    }

    private void CheckServerProtocols(NetworkDiscoveryMigrationPrerequisitesResult result)
    {
        // The "Server" argument selects which registry setting the helper reads. A false return
        // marks Tls as Failure.
        if (!_registryMethods.GetTlsResult("Server"))
        {
            _logger.LogDebug("{MigrationIssuePrefix} TLS 1.2 not enabled.", MigrationIssuePrefix);
            result.Tls = PrerequisiteResultStatus.Failure;
            return;
        }

        _logger.LogInformation("{MigrationSuccessPrefix} TLS 1.2 check passed.", MigrationSuccessPrefix);
    }

    private void CheckNetworkDiscoveryNotInstalled(NetworkDiscoveryMigrationPrerequisitesResult result)
    {
        // A non-empty install location means network discovery is already present. A null or empty
        // location passes, and no success message is logged for this check.
        if (!string.IsNullOrEmpty(_registryMethods.GetNetworkDiscoveryInstallLocation()))
        {
            _logger.LogDebug("{MigrationIssuePrefix} {MiletraNetworkDiscovery} is already installed.", MigrationIssuePrefix, Constants.MiletraNetworkDiscovery);
            result.NetworkDiscoveryNotInstalled = PrerequisiteResultStatus.Failure;
        }
    }

    private async Task CheckMiletraVersion(NetworkDiscoveryMigrationPrerequisitesResult result, MiletraInstallation installation, CancellationToken stoppingToken)
    {
        // The continuation runs only when the fetch task completes normally. If the fetch faults
        // or is canceled, the continuation is canceled instead, and awaiting it throws out of
        // CheckPrerequisites, so no result is saved for that run.
        await _versionApiServiceAgent.GetLatestOnPremises(stoppingToken)
            .ContinueWith(task =>
            {
                // A returned result whose IsFailed flag is set is treated the same as a fetch that
                // could not be made.
                if (task.IsFaulted || task.Result.IsFailed)
                {
                    _logger.LogDebug("{MigrationIssuePrefix} failed to fetch the latest {MiletraOnPremises} version.", MigrationIssuePrefix, Constants.MiletraOnPremises);
                    result.LatestOnPrem = PrerequisiteResultStatus.Failure;
                    return;
                }

                if (task.Result.Value?.Version == null)
                {
                    _logger.LogDebug("{MigrationIssuePrefix} latest {MiletraOnPremises} version returned null.", MigrationIssuePrefix, Constants.MiletraOnPremises);
                    result.LatestOnPrem = PrerequisiteResultStatus.Failure;
                    return;
                }

                // System.Version compares component by component as numbers, so "5.10.0" is
                // greater than "5.9.2". A latest release newer than the installed version fails
                // the check, while an equal version passes. A version string that cannot be parsed
                // throws inside the continuation.
                if (new Version(task.Result.Value.Version) > new Version(installation.GetVersion()))
                {
                    _logger.LogDebug("{MigrationIssuePrefix} latest {MiletraOnPremises} version ({Version}) is higer than the currently installed version ({InstalledVersion}).", MigrationIssuePrefix, Constants.MiletraOnPremises, task.Result.Value.Version, installation.GetVersion());
                    result.LatestOnPrem = PrerequisiteResultStatus.Failure;
                    return;
                }

                _logger.LogInformation("{MigrationSuccessPrefix} latest {MiletraOnPremises} version ({Version}) is lower than or equal to the currently installed version ({InstalledVersion}).", MigrationSuccessPrefix, Constants.MiletraOnPremises, task.Result.Value.Version, installation.GetVersion());
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
    }

    /// <summary>
    /// Returns the parsed list of regional endpoint sets. A null JSON payload yields an empty
    /// sequence, so callers never receive null from here.
    /// </summary>
    private async Task<IEnumerable<MultiregionConfig>> GetCloudUrls(string url, CancellationToken stoppingToken)
    {
        using IFlurlResponse response = await _flurlClient.Request(url)
            .AllowHttpStatus(404)
            .GetAsync(cancellationToken: stoppingToken);
        string responseContent = await response.GetStringAsync();

        if (response.StatusCode != 200)
        {
            throw new ApiException($"{responseContent}");
        }

        // Case-insensitive matching lets camelCase JSON property names bind to the PascalCase
        // MultiregionConfig properties.
        JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
        IEnumerable<MultiregionConfig> configs = JsonSerializer.Deserialize<IEnumerable<MultiregionConfig>?>(responseContent, options) ?? Enumerable.Empty<MultiregionConfig>();
        return configs;
    }

    private string CallDiscoveryRegistry(string baseUrl)
    {
        // Derives the cloud configuration endpoint from the configured cloud environment base URL.
        // No request is made here.
        return new DiscoveryRegistryEndpointsBuilder(baseUrl).CloudConfigurationEndpoint;
    }

    private async Task<bool> CheckNetworkAndDatabasePrerequisites(CancellationToken cancellationToken)
    {
        // Fails fast when no network interface is up, skipping the HTTP call.
        if (!NetworkInterface.GetIsNetworkAvailable())
        {
            _logger.LogDebug("{MigrationIssuePrefix} network is not available.", MigrationIssuePrefix);
            return false;
        }

        string cloudEnvironment = _appSettingsOptions.CurrentValue.CloudEnvironment;
        string cloudConfigUrl = CallDiscoveryRegistry(cloudEnvironment);
        // Exceptions from this download, such as ApiException on a non-200 response, propagate to
        // CheckEndpointsReachability, which records them as a Urls Failure.
        IEnumerable<MultiregionConfig>? cloudConfigResult = await GetCloudUrls(cloudConfigUrl, cancellationToken);
        if (cloudConfigResult == null)
        {
            _logger.LogDebug("{MigrationIssuePrefix} no multiregion config found.", MigrationIssuePrefix);
            return false;
        }

        CloudConfiguration? config = await _cloudConfigurationRepository.GetConfigAsync(cancellationToken);
        if (config == null)
        {
            _logger.LogDebug("{MigrationIssuePrefix} no cloud configuration found.", MigrationIssuePrefix);
            return false;
        }

        // Picks the first regional entry whose Region equals the locally stored region. An empty
        // list or an unknown region fails the check.
        MultiregionConfig? cloudConfig = cloudConfigResult.FirstOrDefault(c => c.Region == config.Region);
        if (cloudConfig == null)
        {
            _logger.LogDebug("{MigrationIssuePrefix} no multiregion config found for region {Region}.", MigrationIssuePrefix, config.Region);
            return false;
        }

        // Collects every failing URL from the four concurrent checks below. The method succeeds
        // only if this list stays empty after all of them finish.
        List<string> unreachableUrls = new();
        // The four probes run concurrently, and WhenAll waits for all of them, so one slow
        // endpoint delays the result but does not hide failures from the others.
        await Task.WhenAll(new List<Task>
        {
            CheckUrlReachabilityAsync(cloudConfig.EdgeGraphQLUrl, unreachableUrls),
            CheckUrlReachabilityAsync(cloudConfig.InstallersVersionApiUrl, unreachableUrls),
            CheckUrlReachabilityAsync(cloudConfig.AuthenticationUrl, unreachableUrls),
            CheckSyncEndpointAccess(cloudConfig.EdgeGrpcUrl, unreachableUrls)
        });

        return !unreachableUrls.Any();
    }

    private async Task CheckUrlReachabilityAsync(string url, ICollection<string> unreachableUrls)
    {
        // A URL missing from the regional config is skipped and counts as reachable rather than
        // failed.
        if (string.IsNullOrEmpty(url))
        {
            return;
        }

        if (!await _urlChecker.IsUrlReachable(url, MigrationIssuePrefix))
        {
            _logger.LogDebug("{MigrationIssuePrefix} {Url} not reachable.", MigrationIssuePrefix, url);
            unreachableUrls.Add(url);
        }
    }

    private async Task CheckSyncEndpointAccess(string url, ICollection<string> unreachableUrls)
    {
        // As with the HTTP URLs, an empty gRPC URL is skipped and never marks the check as failed.
        if (string.IsNullOrEmpty(url))
        {
            return;
        }

        if (!await _urlChecker.CheckSyncEndpointAccess(url, MigrationIssuePrefix))
        {
            _logger.LogDebug("{MigrationIssuePrefix} GRPC {Url} not reachable.", MigrationIssuePrefix, url);
            unreachableUrls.Add(url);
        }
    }

    private async Task CheckEndpointsReachability(NetworkDiscoveryMigrationPrerequisitesResult networkDiscoveryMigrationPrerequisitesResult, CancellationToken stoppingToken)
    {
        try
        {
            bool result = await CheckNetworkAndDatabasePrerequisites(stoppingToken);

            if (!result)
            {
                _logger.LogDebug("{MigrationIssuePrefix} URL checks failed.", MigrationIssuePrefix);
                networkDiscoveryMigrationPrerequisitesResult.Urls = PrerequisiteResultStatus.Failure;
                return;
            }

            _logger.LogInformation("{MigrationSuccessPrefix} URL checks passed.", MigrationSuccessPrefix);
        }
        catch (Exception e)
        {
            _logger.LogError("{MigrationIssuePrefix} URL checks failed ({Exception}).", MigrationIssuePrefix, e);
            networkDiscoveryMigrationPrerequisitesResult.Urls = PrerequisiteResultStatus.Failure;
        }
    }

    /// <summary>
    /// Public entry point also used by CheckMinimumSchemaVersion. It returns whatever the
    /// schema-availability query reports about the migration tables.
    /// </summary>
    public async Task<bool> DoesDbSupportMigration(CancellationToken cancellationToken)
    {
        return await _migrationDatabaseSchemaAvailable.Execute(cancellationToken);
    }

    private async Task CheckScanServerCount(NetworkDiscoveryMigrationPrerequisitesResult result, CancellationToken stoppingToken)
    {
        var installs = await _miletraInstallsManager.GetAllInstallsInUseAsync(stoppingToken);

        // Two or more installs in use, for example 2, fail the check. Zero or one passes.
        if (installs.Installs.Count > 1)
        {
            _logger.LogDebug("{MigrationIssuePrefix} currently migration only runs for single-scanserver installs.", MigrationIssuePrefix);
            result.SingleScanserver = PrerequisiteResultStatus.Failure;
        }
        else
        {
            _logger.LogInformation("{MigrationSuccessPrefix} single scanserver check passed.", MigrationSuccessPrefix);
        }
    }
}
