/*
 * Resolves where each of the product's services is installed and reads facts about them from disk.
 * The constructor fixes every executable path once, from configured options or from default
 * executable names, and later lookups only read those fields. GetServiceId goes from a service's
 * executable path to its directory, loads the update config JSON there through the injected file
 * system, and follows a chain of keys to one value. Versions come from a macOS plist looked up by
 * service name, or elsewhere from the executable's file version info.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using System.Text.Json;
using System.Text.Json.Nodes;
using Miletra.Discovery.Common;
using Miletra.Discovery.Common.Files;
using Miletra.Discovery.Common.IniFile;
using Miletra.Discovery.Common.Services.Common;
using Miletra.Discovery.Common.SystemInfo;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Build = Miletra.Discovery.Common.BuildInformation.Build;
using NuGet.Versioning;
using Miletra.Discovery.Common.BuildInformation;
using Miletra.Discovery.Common.Constants;

namespace Miletra.Discovery.Update.Common.Service;

public class ServiceSettingProvider : IServiceSettingProvider
{
    private readonly string _agentConfigFileName = "Agent.json";
    /// <summary>
    /// Relative to the service's directory, so the config is expected beside the executable, e.g.
    /// /opt/app/Hub gives /opt/app/conf/ConfigUpdate.json.
    /// </summary>
    private readonly string _configUpdateFilePath = Path.Combine("conf", "ConfigUpdate.json");
    private readonly string _hubPath;
    private readonly string _itSensorPath;
    private readonly string _otSensorPath;
    private readonly string _updatePath;
    private readonly string _itAgentPath;
    private readonly bool _isDevelopment;
    private readonly IFileSystem _fileSystem;
    private readonly ILogger<ServiceSettingProvider> _logger;
    private readonly IFileVersionInfoProvider _fileVersionInfoProvider;
    private readonly IOperatingSystemHelper _operatingSystemHelper;
    private readonly IIniFileManager _iniFileManager;

    /// <summary>
    /// All paths are resolved here, once, so a change to options or to the working directory after
    /// construction has no effect on later lookups.
    /// </summary>
    public ServiceSettingProvider(IFileSystem fileSystem, IHostEnvironment environment, IOptions<ServicesOptions> serviceOptions, IIniFileManager iniFileManager, ILogger<ServiceSettingProvider> logger, IFileVersionInfoProvider fileVersionInfoProvider, IOperatingSystemHelper operatingSystemHelper)
    {
        _fileSystem = fileSystem;
        _logger = logger;
        _fileVersionInfoProvider = fileVersionInfoProvider;
        _operatingSystemHelper = operatingSystemHelper;
        _iniFileManager = iniFileManager;
        var value = serviceOptions.Value;
        _isDevelopment = environment.IsDevelopment();
        // Development builds point at other projects' exe output folders two levels up, and read
        // the update config from DevSampleData instead of conf.
        if (_isDevelopment)
        {
            _configUpdateFilePath = $"DevSampleData{Path.DirectorySeparatorChar}ConfigUpdate.json";
            _hubPath = _fileSystem.Path.GetFullPath(value.HubPath ?? $"..{Path.DirectorySeparatorChar}..{Path.DirectorySeparatorChar}Miletra.Discovery.Hub/exe/{ProductConstants.NetworkDiscovery.Hub.ExecutableName}") ?? throw new InvalidOperationException();
            _itSensorPath = _fileSystem.Path.GetFullPath(value.ITSensorPath ?? $"..{Path.DirectorySeparatorChar}..{Path.DirectorySeparatorChar}Miletra.Discovery.ITSensor/exe/{ProductConstants.NetworkDiscovery.ItSensor.ExecutableName}") ?? throw new InvalidOperationException();
            _otSensorPath = _fileSystem.Path.GetFullPath(value.OTSensorPath ?? $"..{Path.DirectorySeparatorChar}..{Path.DirectorySeparatorChar}Miletra.Discovery.OTSensor/exe/{ProductConstants.NetworkDiscovery.OtSensor.ExecutableName}") ?? throw new InvalidOperationException();
            _updatePath = _fileSystem.Path.GetFullPath(value.UpdatePath ?? $"..{Path.DirectorySeparatorChar}..{Path.DirectorySeparatorChar}Miletra.Discovery.Update/exe/{ProductConstants.NetworkDiscovery.Update.ExecutableName}") ?? throw new InvalidOperationException();
            _itAgentPath = _fileSystem.Path.GetFullPath(value.HubPath ?? $"..{Path.DirectorySeparatorChar}..{Path.DirectorySeparatorChar}Miletra.Discovery.Hub/exe/{ProductConstants.ITAgentDiscovery.Hub.ExecutableName}") ?? throw new InvalidOperationException();
            return;
        }
        // Without a configured path, only the bare executable name is used, and GetFullPath
        // anchors it to the process's current working directory.
        _hubPath = _fileSystem.Path.GetFullPath(value.HubPath ?? $"{ProductConstants.NetworkDiscovery.Hub.ExecutableName}") ?? throw new InvalidOperationException();
        _itSensorPath = _fileSystem.Path.GetFullPath(value.ITSensorPath ?? $"{ProductConstants.NetworkDiscovery.ItSensor.ExecutableName}") ?? throw new InvalidOperationException();
        _otSensorPath = _fileSystem.Path.GetFullPath(value.OTSensorPath ?? $"{ProductConstants.NetworkDiscovery.OtSensor.ExecutableName}") ?? throw new InvalidOperationException();
        _updatePath = _fileSystem.Path.GetFullPath(value.UpdatePath ?? $"{ProductConstants.NetworkDiscovery.Update.ExecutableName}") ?? throw new InvalidOperationException();
        _itAgentPath = _fileSystem.Path.GetFullPath(value.ITAgentPath ?? $"{ProductConstants.ITAgentDiscovery.ItAgent.ExecutableName}") ?? throw new InvalidOperationException();
    }

    /// <summary>
    /// The product type is determined again on every read rather than cached.
    /// </summary>
    public string MainServiceName => Build.DetermineInstalledProductType() == InstalledProductType.ItAgent
        ? ProductConstants.ITAgentDiscovery.Hub.ServiceName
        : ProductConstants.NetworkDiscovery.Hub.ServiceName;

    /// <summary>
    /// Each branch yields three service names, and neither list includes the main service from
    /// MainServiceName.
    /// </summary>
    public IEnumerable<string> SubServices => Build.DetermineInstalledProductType() == InstalledProductType.ItAgent
        ? [ProductConstants.ITAgentDiscovery.ItSensor.ServiceName, ProductConstants.ITAgentDiscovery.Update.ServiceName, ProductConstants.ITAgentDiscovery.ItAgent.ServiceName]
        : [ProductConstants.NetworkDiscovery.ItSensor.ServiceName, ProductConstants.NetworkDiscovery.OtSensor.ServiceName, ProductConstants.NetworkDiscovery.Update.ServiceName];

    /// <summary>
    /// The installation id the service's update config (conf/ConfigUpdate.json beside it) holds under "InstallationId".
    /// </summary>
    public Result<Guid> GetServiceId(ServiceType service)
    {
        // Missing files, a missing key, a non-object node on the key path or a value of the wrong
        // JSON type all surface as one of the caught exception types and become a failed Result
        // rather than a throw.
        try
        {
            // A value that exists but does not parse as a Guid yields the plain "No installation
            // id" failure, not an exception.
            return Guid.TryParse(GetConfigValue<string>(service, "InstallationId"), out var id)
                ? Result.Ok(id)
                : Result.Fail($"No installation id in the update config of {service}.");
        }
        catch (Exception e) when (e is IOException or ArgumentException or InvalidOperationException or JsonException)
        {
            return Result.Fail(new ExceptionalError(e));
        }
    }

    /// <summary>
    /// Returns the full path fixed in the constructor. An enum value outside the five cases throws
    /// instead of returning a default.
    /// </summary>
    public string GetFilePath(ServiceType service)
    {
        return service switch
        {
            ServiceType.Hub => _hubPath,
            ServiceType.ItSensor => _itSensorPath,
            ServiceType.OtSensor => _otSensorPath,
            ServiceType.Update => _updatePath,
            ServiceType.ItAgent => _itAgentPath,
            _ => throw new ArgumentException($"{nameof(GetFilePath)}: unsupported service type {service}")
        };
    }

    /// <summary>
    /// The path argument is used only off macOS. On macOS the version is looked up by the service
    /// name chosen from the service and product type, and the path is ignored.
    /// </summary>
    public SemanticVersion GetSemanticVersion(ServiceType service, InstalledProductType productType, string path)
    {
        SemanticVersion? semanticVersion;
        if (_operatingSystemHelper.IsMacOS())
        {
            string productName;
            switch (service)
            {
                case ServiceType.Hub:
                    switch (productType)
                    {
                        case InstalledProductType.MiletraDiscovery:
                            productName = ProductConstants.NetworkDiscovery.Hub.ServiceName;
                            break;
                        case InstalledProductType.MiletraITAgentDiscovery:
                            productName = ProductConstants.ITAgentDiscovery.Hub.ServiceName;
                            break;
                        default:
                            throw new ArgumentException($"{nameof(GetSemanticVersion)}: unsupported product type {productType} for service type {service}");
                    }
                    break;
                case ServiceType.ItSensor:
                    switch (productType)
                    {
                        case InstalledProductType.MiletraDiscovery:
                            productName = ProductConstants.NetworkDiscovery.ItSensor.ServiceName;
                            break;
                        case InstalledProductType.MiletraITAgentDiscovery:
                            productName = ProductConstants.ITAgentDiscovery.ItSensor.ServiceName;
                            break;
                        default:
                            throw new ArgumentException($"{nameof(GetSemanticVersion)}: unsupported product type {productType} for service type {service}");
                    }
                    break;
                case ServiceType.Update:
                    switch (productType)
                    {
                        case InstalledProductType.MiletraDiscovery:
                            productName = ProductConstants.NetworkDiscovery.Update.ServiceName;
                            break;
                        case InstalledProductType.MiletraITAgentDiscovery:
                            productName = ProductConstants.ITAgentDiscovery.Update.ServiceName;
                            break;
                        default:
                            throw new ArgumentException($"{nameof(GetSemanticVersion)}: unsupported product type {productType} for service type {service}");
                    }
                    break;
                // ItAgent exists only in the ITAgentDiscovery product, so asking for it under
                // MiletraDiscovery throws.
                case ServiceType.ItAgent:
                    switch (productType)
                    {
                        case InstalledProductType.MiletraITAgentDiscovery:
                            productName = ProductConstants.ITAgentDiscovery.ItAgent.ServiceName;
                            break;
                        default:
                            throw new ArgumentException($"{nameof(GetSemanticVersion)}: unsupported product type {productType} for service type {service}");
                    }
                    break;
                // OtSensor has only the NetworkDiscovery name, so on macOS it resolves to that
                // name whatever product type is passed.
                case ServiceType.OtSensor:
                    productName = ProductConstants.NetworkDiscovery.OtSensor.ServiceName;
                    break;
                default:
                    throw new ArgumentException($"{nameof(GetSemanticVersion)}: unsupported product type {productType} for service type {service}");
            }

            // A null result here, like a null from GetFileVersion, falls through to
            // Build.DefaultVersion below.
            semanticVersion = _fileVersionInfoProvider.GetFileVersionFromPlist(productName);
        }
        else
        {
            semanticVersion = _fileVersionInfoProvider.GetFileVersion(path);
        }
        
        // Callers therefore never get null, but cannot tell a real version from the fallback.
        return semanticVersion ?? Build.DefaultVersion;
    }

    /// <summary>
    /// Walks the keys in order from the root, so keys ("A", "B") reads root["A"]["B"]. With no
    /// keys, the root itself is converted.
    /// </summary>
    private T? GetConfigValue<T>(ServiceType service, params string[] keys)
    {
        JsonNode? jsonNode = LoadConfig(service);
        string[] array = keys;
        foreach (string text in array)
        {
            // The string indexer works only on JSON objects and throws InvalidOperationException
            // if an earlier key led to an array or a plain value.
            JsonNode? jsonNode2 = jsonNode[text];
            // A key whose value is JSON null also reads as null here, so it is reported as not
            // found, the same as an absent key.
            if (jsonNode2 == null)
            {
                throw new ArgumentException($"Key: '{text}' not found in config. Key tree: {string.Join(":", keys)}");
            }

            jsonNode = jsonNode2;
        }

        // GetValue<T> throws if the node's JSON type does not match T, e.g. a number read as
        // string.
        return jsonNode.GetValue<T>();
    }

    /// <summary>
    /// The file is read again on each call, so a change on disk is seen by the next lookup.
    /// </summary>
    private JsonNode LoadConfig(ServiceType service)
    {
        string path = _fileSystem.Path.Combine(GetServiceDirectory(service), _configUpdateFilePath);
        string jsonString = _fileSystem.File.ReadAllText(path);
        // Deserialize returns null for a file containing only the JSON literal null, which the
        // throw turns into an error naming the path. Malformed JSON throws JsonException instead.
        return JsonSerializer.Deserialize<JsonNode>(jsonString) ?? throw new InvalidOperationException("Could not parse config file: " + path);
    }

    /// <summary>
    /// Derives the directory from the same executable paths GetFilePath returns. GetDirectoryName
    /// returns null for a root path, and that null then reaches Path.Combine in LoadConfig.
    /// </summary>
    private string GetServiceDirectory(ServiceType service)
    {
        return service switch
        {
            ServiceType.Hub => _fileSystem.Path.GetDirectoryName(_hubPath),
            ServiceType.ItSensor => _fileSystem.Path.GetDirectoryName(_itSensorPath),
            ServiceType.OtSensor => _fileSystem.Path.GetDirectoryName(_otSensorPath),
            ServiceType.Update => _fileSystem.Path.GetDirectoryName(_updatePath),
            ServiceType.ItAgent => _fileSystem.Path.GetDirectoryName(_itAgentPath),
            _ => throw new ArgumentException($"{nameof(GetServiceDirectory)}: unsupported service type {service}")
        };
    }
}
