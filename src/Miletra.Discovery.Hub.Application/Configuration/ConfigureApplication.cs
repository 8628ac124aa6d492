// Missing product code: the hub application's service registration (the config clients by their own class, as
// ConfigApiClientFactory resolves them; their gRPC and REST channels; the services the consumers use) and the
// feature flags read from settings.
using grpc.config.v1.Api;
using grpc.config.v1.Auth;
using grpc.config.v1.Config;
using grpc.config.v1.Event;
using grpc.config.v1.License;
using grpc.config.v1.Linking;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Miletra.Config.Api.Client;
using Miletra.Discovery.Common.BuildInformation;
using Miletra.Discovery.Common.FeatureManager;
using Miletra.Discovery.Common.Tools;
using Miletra.Discovery.Hub.Application.Configuration.ConfigClients;
using Miletra.Discovery.Hub.Application.Configuration.ConfigClients.Interfaces;
using Miletra.Discovery.Hub.Application.Contracts.Options;
using Miletra.Discovery.Hub.Application.Sensors;
using Miletra.Discovery.Hub.Application.Syncing;
using ProtoBuf.Grpc.ClientFactory;

namespace Miletra.Discovery.Hub.Application.Configuration;

public static partial class ConfigureApplication
{
    /// <summary>
    /// Registers the hub application's services. Settings: "ApplicationSettings" (HubId, ...), "Config:Api" (configuration
    /// service, REST and gRPC), "Syncer:Api", "FeatureManagement" (flags; "DisabledOtProtocols" list).
    /// </summary>
    public static IServiceCollection AddHubApplication(this IServiceCollection services, IConfiguration configuration)
    {
        services.Configure<ApplicationSettings>(configuration.GetSection("ApplicationSettings"));
        services.AddSingleton(TimeProvider.System);
        services.AddSingleton<IBuildInformationProvider, BuildInformationProvider>();
        services.AddSingleton<ILsFeatureManager, ConfigurationFeatureManager>();
        services.AddSingleton<IDeviceUuidManager, DeviceUuidManager>();
        services.AddSingleton<ISensorMemoryCache, SensorMemoryCache>();

        services.AddHttpClient<IConfigApiClient, ConfigApiClient>();
        services.AddHttpClient(SyncEventToCloudConsumer.HttpClientName);
        services.AddHttpClient(SensorScanServiceClientFactory.HttpClientName);
        services.AddTransient<ISensorScanServiceClientFactory, SensorScanServiceClientFactory>();
        services.AddTransient(typeof(IConfigApiClientService<,,>), typeof(ConfigApiClientService<,,>));
        services.AddTransient<IConfigApiClientFactory, ConfigApiClientFactory>();
        services.AddTransient<ConfigApiClientApi>();
        services.AddTransient<ConfigApiClientAuth>();
        services.AddTransient<ConfigApiClientConfigWithAuth>();
        services.AddTransient<ConfigApiClientConfigNoAuth>();
        services.AddTransient<ConfigApiClientEvent>();
        services.AddTransient<ConfigApiClientLicense>();
        services.AddTransient<ConfigApiClientLinkingWithAuth>();
        services.AddTransient<ConfigApiClientLinkingNoAuth>();

        var configService = new Uri(configuration["Config:Api"] ?? "http://127.0.0.1/");
        services.AddCodeFirstGrpcClient<IGrpcApiService>(o => o.BaseAddress = configService);
        services.AddCodeFirstGrpcClient<IGrpcAuthService>(o => o.BaseAddress = configService);
        services.AddCodeFirstGrpcClient<IGrpcConfigNoAuthService>(o => o.BaseAddress = configService);
        services.AddCodeFirstGrpcClient<IGrpcConfigWithAuthService>(o => o.BaseAddress = configService);
        services.AddCodeFirstGrpcClient<IGrpcEventService>(o => o.BaseAddress = configService);
        services.AddCodeFirstGrpcClient<IGrpcLicenseService>(o => o.BaseAddress = configService);
        services.AddCodeFirstGrpcClient<IGrpcLinkingNoAuthService>(o => o.BaseAddress = configService);
        services.AddCodeFirstGrpcClient<IGrpcLinkingWithAuthService>(o => o.BaseAddress = configService);
        return services;
    }
}

/// <summary>Feature flags from the "FeatureManagement" settings section (flag name: true/false).</summary>
public class ConfigurationFeatureManager(IConfiguration configuration) : ILsFeatureManager
{
    public List<string> GetDisabledOtProtocols()
        => configuration.GetSection("FeatureManagement:DisabledOtProtocols").Get<List<string>>() ?? [];

    public Task<bool> IsEnabledAsync(string feature)
        => Task.FromResult(configuration.GetValue<bool>($"FeatureManagement:{feature}"));
}
