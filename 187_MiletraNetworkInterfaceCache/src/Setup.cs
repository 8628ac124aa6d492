/*
 * Registers the network interface cache and its dependencies as singletons: settings, the
 * device-list wrapper and the cache, then the network interface service. TryAdd calls keep any
 * earlier registration of the same service type, so a caller can override a piece by registering
 * it first.
 */
using Miletra.NetworkInterfaces;
using Miletra.NetworkInterfaces.Model;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Logging;

namespace Miletra.NetworkInterfaceCache;

public static class Setup
{
    /// <summary>
    /// Null settings register NetworkInterfaceCacheSettings.Default, and settings registered
    /// earlier win over the argument.
    /// </summary>
    public static IServiceCollection AddNetworkInterfaceCache(
        this IServiceCollection services,
        NetworkInterfaceCacheSettings? networkInterfaceServiceSettings = default
    )
    {
        // Register the NetworkInterfaceCacheSettings.
        services.TryAddSingleton(
            networkInterfaceServiceSettings ?? NetworkInterfaceCacheSettings.Default
        );

        // Register the LibPcapLiveDeviceListWrapper.
        services.TryAddSingleton<ILibPcapLiveDeviceListWrapper, LibPcapLiveDeviceListWrapper>();
        
        // Register the NetworkInterfaceCache.
        services.TryAddSingleton<INetworkInterfaceCache, NetworkInterfaceCache>();
        
        // Register the dependency NetworkInterfaceService.
        services.AddNetworkInterfaceService();

        // Returning the same collection lets calls be chained.
        return services;
    }
}
