using Miletra.NetworkNamespace;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Miletra.NetworkInterfaces;

/// <summary>
/// Contains extensions for IServiceCollection to setup the general services of the network lib.
/// </summary>
public static class Setup
{
    /// <summary>
    /// Registers the network interface service.
    /// </summary>
    /// <param name="services"></param>
    /// <param name="networkInterfaceServiceSettings">You can optionally specify configuration settings.</param>
    /// <returns></returns>
    public static IServiceCollection AddNetworkInterfaceService(this IServiceCollection services, NetworkInterfaceServiceSettings? networkInterfaceServiceSettings = null)
    {
        // TryAdd keeps any settings registered earlier, in which case the argument passed here is
        // ignored.
        services.TryAddSingleton(networkInterfaceServiceSettings ?? NetworkInterfaceServiceSettings.Default);
        // TryAdd keeps an earlier detector registration, so a replacement can be registered before
        // this call.
        services.TryAddSingleton<INetworkChangeDetector, NetworkChangeDetector>();
        // Singleton, so one cache and one timer serve the whole container.
        services.TryAddSingleton<INetworkInterfaceService, NetworkInterfaceService>();
        services.AddNetworkNamespaceService();
        return services;
    }
}
