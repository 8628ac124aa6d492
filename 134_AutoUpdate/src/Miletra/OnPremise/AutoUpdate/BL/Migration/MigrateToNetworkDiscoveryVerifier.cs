/*
 * Checks that a move to network discovery has worked, in four stages run in order by
 * VerifyMigration: the three named services exist and are running, the hub's HTTPS URL can be read
 * from its appsettings.json, the hub's sensor status endpoint lists at least one sensor, and its
 * hub status endpoint reports linking info. The first stage that fails ends the run with a
 * FluentResults failure. Only the service stage can return several errors at once. The two HTTP
 * stages make up to three attempts each with 15-second pauses between them, so a run that keeps
 * failing can take more than a minute.
 */
using System.IO.Abstractions;
using FluentResults;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.IBL.Migration;
using Miletra.OnPremise.AutoUpdate.Shared.ServiceControl;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;

namespace Miletra.OnPremise.AutoUpdate.BL.Migration;

public class MigrateToNetworkDiscoveryVerifier : IMigrateToNetworkDiscoveryVerifier
{
    private const string MigrationVerificationPrefix = "Migration verification:";
    /// <summary>
    /// Counts total attempts, not extra tries after the first: with 3, attempts 1, 2 and 3 run, and
    /// the pause comes only between them, so there are at most two pauses.
    /// </summary>
    private const int MaxRetries = 3;
    /// <summary>
    /// Pause between attempts, in milliseconds. 15000 is 15 s, so a check that never succeeds
    /// spends 30 s waiting plus the time of its requests.
    /// </summary>
    private const int TimeSpanInMilliseconds = 15000;

    private readonly ILogger<MigrateToNetworkDiscoveryVerifier> _logger;
    private readonly IServiceControllerProvider _serviceControllerProvider;
    private readonly IRegistryMethods _registryMethods;
    private readonly HttpClient _httpClient;
    private readonly IFileSystem _fileSystem;
    /// <summary>
    /// Each name is looked up on its own, and each missing or stopped service adds its own error
    /// message.
    /// </summary>
    private static readonly List<string> s_requiredServices =
    [
        "Miletra Network Discovery Hub Service",
        "Miletra Network Discovery IT Sensor Service",
        "Miletra Network Discovery Update Service"
    ];

    public MigrateToNetworkDiscoveryVerifier(
        ILogger<MigrateToNetworkDiscoveryVerifier> logger,
        IServiceControllerProvider serviceControllerProvider,
        IRegistryMethods registryMethods,
        HttpClient httpClient,
        IFileSystem fileSystem)
    {
        _logger = logger;
        _serviceControllerProvider = serviceControllerProvider;
        _registryMethods = registryMethods;
        _httpClient = httpClient;
        _fileSystem = fileSystem;
    }

    /// <summary>
    /// Any exception that escapes a stage is logged and turned into one generic failure.
    /// stoppingToken is only used for reading the settings file.
    /// </summary>
    public async Task<Result> VerifyMigration(CancellationToken stoppingToken)
    {
        try
        {
            var resultErrors = new List<string>();
            // The list is filled by the call, so a failure here reports every missing or stopped
            // service, not just the first.
            if (!HasRequiredServicesRunning(resultErrors))
            {
                return Result.Fail(resultErrors);
            }
            // An empty string means that any step of the lookup failed: the registry value, the
            // file, the JSON key or the parse.
            var endpoint = await GetEndpoint(stoppingToken);
            if (string.IsNullOrEmpty(endpoint))
            {
                return Result.Fail("Could not find hub enpoint");
            }
            if (!await HasSensorsConnected(endpoint))
            {
                return Result.Fail("No sensor seems to be connected");
            }
            // Reached only after at least one sensor has been seen.
            if (!await HasCloudLinkEstablished(endpoint))
            {
                return Result.Fail("No Cloud link established");
            }
            return Result.Ok();
        }
        catch (Exception e)
        {
            _logger.LogError(e, "{MigrationVerificationPrefix} an error occurred while verifying the migration.", MigrationVerificationPrefix);
            return Result.Fail("An error occurred while verifying the migration");
        }
    }

    /// <summary>
    /// Checks every service even after the first problem, and writes "not found" and "not running"
    /// as different messages. Returns true only when nothing was added to the list.
    /// </summary>
    private bool HasRequiredServicesRunning(List<string> resultErrors)
    {
        foreach (var requiredService in s_requiredServices)
        {
            var service = _serviceControllerProvider.GetService(requiredService);
            if (service == null)
            {
                resultErrors.Add($"service {requiredService} not found.");
            }
            else if (service.Status != ServiceStatus.Running)
            {
                resultErrors.Add($"Service {requiredService} is not running.");
            }
        }

        if (resultErrors.Count == 0)
        {
            _logger.LogInformation("{MigrationVerificationPrefix} all required services are running.", MigrationVerificationPrefix);
        }
        return resultErrors.Count == 0;
    }

    private async Task<string> GetEndpoint(CancellationToken stoppingToken)
    {
        var networkDiscoveryInstallLocation = _registryMethods.GetNetworkDiscoveryInstallLocation();
        if (string.IsNullOrEmpty(networkDiscoveryInstallLocation))
        {
            _logger.LogDebug("Network Discovery install location not found.");
            return string.Empty;
        }
        // Expects the hub's settings at <install location>/hub/appsettings.json.
        var appSettingsPath = Path.Combine(networkDiscoveryInstallLocation, "hub", "appsettings.json");
        if (!_fileSystem.File.Exists(appSettingsPath))
        {
            _logger.LogDebug("{MigrationVerificationPrefix} appsettings.json not found at {AppSettingsPath}.", MigrationVerificationPrefix, appSettingsPath);
            return string.Empty;
        }
        try
        {
            var json = await _fileSystem.File.ReadAllTextAsync(appSettingsPath, stoppingToken);
            // Null-conditional access through dynamic lets a missing section at any level fall
            // into the empty branch below, while malformed JSON throws and is caught further down.
            dynamic jsonObject = JObject.Parse(json);
            var endpoint = jsonObject?.Kestrel?.Endpoints?.Https?.Url?.ToString();
            if (string.IsNullOrEmpty(endpoint))
            {
                _logger.LogDebug("{MigrationVerificationPrefix} could not find the endpoint in the appsettings.json file found at {AppSettingsPath}.", MigrationVerificationPrefix, appSettingsPath);
                return string.Empty;
            }
            // Normalize host so it can be called from this service (e.g. * is not valid as request host)
            endpoint = endpoint.Replace("*", "localhost");
            _logger.LogInformation("{MigrationVerificationPrefix} found endpoint: {Endpoint}", MigrationVerificationPrefix, (string)endpoint);
            return endpoint;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "{MigrationVerificationPrefix} failed to read appsettings.json at {AppSettingsPath}.", MigrationVerificationPrefix, appSettingsPath);
            return string.Empty;
        }
    }

    private async Task<bool> HasSensorsConnected(string endpoint)
    {
        var url = endpoint + "/status/sensors";
        for (var attempt = 1; attempt <= MaxRetries; attempt++)
        {
            try
            {
                // A false result (bad status or no sensors) and an exception are handled the same
                // way: both are retried until MaxRetries is used up.
                if (await GetSensorsJsonAsync(url, attempt))
                {
                    return true;
                }
                if (attempt < MaxRetries)
                {
                    await Task.Delay(TimeSpanInMilliseconds);
                }
            }
            catch (Exception e)
            {
                _logger.LogError(e, "{MigrationVerificationPrefix} error fetching JSON data from {Url}. Attempt {Attempt}/{MaxRetries}.", MigrationVerificationPrefix, url, attempt, MaxRetries);
                if (attempt < MaxRetries)
                {
                    await Task.Delay(TimeSpanInMilliseconds);
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns false for a non-success status or an empty or missing sensors array. Parse and
    /// network exceptions go to the caller's retry loop.
    /// </summary>
    private async Task<bool> GetSensorsJsonAsync(string url, int attempt)
    {
        var response = await _httpClient.GetAsync(url);
        if (!response.IsSuccessStatusCode)
        {
            _logger.LogDebug("{MigrationVerificationPrefix} failed to fetch data from {SensorsUrl}. Status code: {StatusCode}. Attempt {Attempt}/{MaxRetries}.", MigrationVerificationPrefix, url, response.StatusCode, attempt, MaxRetries);
            return false;
        }
        var jsonString = await response.Content.ReadAsStringAsync();
        dynamic jsonObject = JObject.Parse(jsonString);
        // The sensors member must exist and hold at least one entry.
        if (jsonObject?.sensors is null || jsonObject.sensors.Count == 0)
        {
            _logger.LogDebug("{MigrationVerificationPrefix} no sensors found in the response from {SensorsUrl}. Attempt {Attempt}/{MaxRetries}.", MigrationVerificationPrefix, url, attempt, MaxRetries);
            return false;
        }
        _logger.LogInformation("{MigrationVerificationPrefix} found {Count} sensors connected.", MigrationVerificationPrefix, (int)jsonObject.sensors.Count);
        return true;
    }

    /// <summary>
    /// Unlike the sensor check, only false answers are retried here. The first exception ends the
    /// check at once with no further attempts.
    /// </summary>
    private async Task<bool> HasCloudLinkEstablished(string endpoint)
    {
        var url = endpoint + "/status/hub";
        for (var attempt = 1; attempt <= MaxRetries; attempt++)
        {
            try
            {
                if (await GetCloudLinkEstablished(url, attempt))
                {
                    return true;
                }
                if (attempt < MaxRetries)
                {
                    await Task.Delay(TimeSpanInMilliseconds);
                }
            }
            catch (Exception e)
            {
                _logger.LogError(e, "{MigrationVerificationPrefix} error fetching JSON data from {Url}.", MigrationVerificationPrefix, url);
                return false;
            }
        }

        return false;
    }

    private async Task<bool> GetCloudLinkEstablished(string url, int attempt)
    {
        var response = await _httpClient.GetAsync(url);
        if (!response.IsSuccessStatusCode)
        {
            _logger.LogDebug("{MigrationVerificationPrefix} failed to fetch data from {HubUrl}. Status code: {StatusCode}. Attempt {Attempt}/{MaxRetries}.", MigrationVerificationPrefix, url, response.StatusCode, attempt, MaxRetries);
            return false;
        }
        var jsonString = await response.Content.ReadAsStringAsync();
        dynamic jsonObject = JObject.Parse(jsonString);
        // Any linkingInfo value whose text is non-empty counts as an established link.
        if (string.IsNullOrEmpty(jsonObject?.linkingInfo?.ToString()))
        {
            _logger.LogDebug("{MigrationVerificationPrefix} no Cloud link established according to {HubUrl}. Attempt {Attempt}/{MaxRetries}.", MigrationVerificationPrefix, url, attempt, MaxRetries);
            return false;
        }
        // The log reads linkingInfo.installation.name. If installation is absent, that dynamic
        // access throws, and the caller turns the exception into false.
        _logger.LogInformation("{MigrationVerificationPrefix} cloud link established with installation name: {Name}", MigrationVerificationPrefix, (string)jsonObject.linkingInfo.installation.name);
        return true;
    }
}
