/*
 * Asks a version service over HTTP for the newest or a named release of two products ("onpremise"
 * and "it") and turns the JSON reply into a result. Each public method reads the endpoint
 * configuration again on every call, picks the product path, channel and version, then hands off
 * to one shared request routine. That routine builds the query, checks the status code and
 * deserializes the body. The reply's metadata field holds a nested JSON string, which is parsed a
 * second time into a type chosen by product.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using FluentResults;
using Miletra.OnPremise.AutoUpdate.Configuration.Options;
using Miletra.OnPremise.AutoUpdate.Domain.CommunicationMessages;
using Miletra.OnPremise.AutoUpdate.Domain.Configuration;
using Miletra.OnPremise.AutoUpdate.ISA;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Error = FluentResults.Error;

namespace Miletra.OnPremise.AutoUpdate.SA.VersionApi;

public class VersionApiServiceAgent : IVersionApiServiceAgent
{
    /// <summary>
    /// Camel-case naming together with case-insensitive matching lets replies bind whether their
    /// property names are camelCase or PascalCase.
    /// </summary>
    private static readonly JsonSerializerOptions DeserializationOptions = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        PropertyNameCaseInsensitive = true
    };

    private readonly HttpClient _httpClient;
    private readonly IVersionApiConfigurationProvider _versionApiConfigurationProvider;
    private readonly ILogger<VersionApiServiceAgent> _logger;
    private readonly IOptionsMonitor<DevelopmentOptions> _developmentOptions;
    private readonly IOptionsMonitor<AppSettings> _appSettingsOptions;

    public VersionApiServiceAgent(HttpClient httpClient,
        IVersionApiConfigurationProvider versionApiConfigurationProvider, ILogger<VersionApiServiceAgent> logger,
        IOptionsMonitor<DevelopmentOptions> developmentOptions, IOptionsMonitor<AppSettings> appSettingsOptions)
    {
        _httpClient = httpClient;
        _versionApiConfigurationProvider = versionApiConfigurationProvider;
        _logger = logger;
        _developmentOptions = developmentOptions;
        _appSettingsOptions = appSettingsOptions;
    }

    public async Task<Result<VersionApiVersion>> GetLatestOnPremises(CancellationToken cancellationToken = default)
    {
        var config = _versionApiConfigurationProvider.GetConfiguration();
        // The version sent is "latest" unless a development option names a specific one.
        return await GetLatestVersion(config, "onpremise", config.Channel, GetConfiguredOnPremisesVersion(),
            cancellationToken);
    }

    public async Task<Result<VersionApiVersion>> GetOnPremisesVersion(string version,
        CancellationToken cancellationToken = default)
    {
        var config = _versionApiConfigurationProvider.GetConfiguration();
        return await GetLatestVersion(config, "onpremise", config.Channel, version, cancellationToken);
    }

    public async Task<Result<VersionApiVersion>> GetLatestIt(CancellationToken cancellationToken = default)
    {
        var config = _versionApiConfigurationProvider.GetConfiguration();
        // The "it" product takes its channel from app settings instead of the configured Channel,
        // and always asks for "latest".
        var migrationChannel = _appSettingsOptions.CurrentValue.MigrationItChannel;
        return await GetLatestVersion(config, "it", migrationChannel, "latest", cancellationToken);
    }

    private async Task<Result<VersionApiVersion>> GetLatestVersion(VersionApiConfiguration config, string product, string? channel,
        string version, CancellationToken cancellationToken)
    {
        // A null channel is interpolated as an empty value, giving "channel=&instanceId=...".
        var endpoint = $"latest?channel={channel}&instanceId={config.InstanceId}&iteration={config.Iteration}&version={version}";

        var response = await _httpClient.GetAsync($"{config.EndpointUrl}/v1/{product}/{endpoint}", cancellationToken);

        // Any non-2xx status ends here with a failed result, and the body is never read.
        if (!response.IsSuccessStatusCode)
        {
            _logger.LogWarning("Failed to get latest version. Invalid response");
            return Result.Fail(new Error("Failed to get latest version. Invalid response."));
        }

        // The stream is disposed when the method returns, after both parses are done.
        using var responseContentStream = await response.Content.ReadAsStreamAsync(cancellationToken);
        var content = JsonToObject<VersionApiVersion>(responseContentStream);
        // The metadata comes as a JSON string; its form depends on the product.
        if (content is { Metadata: { Length: > 0 } metadata })
            content.MetadataDeserialized = product == "it" ? JsonToObject<VersionApiItMetadata>(metadata) : JsonToObject<VersionApiOnPremisesMetadata>(metadata);

        // Content is null when the body is the JSON literal null or when deserialization threw.
        return content is null ? Result.Fail("Failed to parse latest version response") : Result.Ok(content);
    }

    private string GetConfiguredOnPremisesVersion()
    {
        var specificVersion = _developmentOptions.CurrentValue.UpdateToSpecificVersion;
        // An empty or whitespace-only option falls back to "latest".
        return string.IsNullOrWhiteSpace(specificVersion) ? "latest" : specificVersion;
    }

    /// <summary>
    /// Every exception type is caught and logged, and default is returned (null for reference
    /// types), so a bad body becomes a failed result instead of an exception.
    /// </summary>
    private T? JsonToObject<T>(Stream jsonString)
    {
        try
        {
            return JsonSerializer.Deserialize<T>(jsonString, DeserializationOptions);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Failed to deserialize JSON");
            return default;
        }
    }

    /// <summary>
    /// The string overload behaves the same way and is used for the nested metadata JSON.
    /// </summary>
    private T? JsonToObject<T>(string jsonString)
    {
        try
        {
            return JsonSerializer.Deserialize<T>(jsonString, DeserializationOptions);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Failed to deserialize JSON");
            return default;
        }
    }
}
