using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Miletra.NetworkNamespace;

/// <summary>
/// Extension methods for registering the namespace service with dependency injection.
/// </summary>
public static class Setup
{
    /// <summary>
    /// Registers a <see cref="INetworkNamespaceService"/> as a singleton in the dependency injection container.
    /// </summary>
    /// <param name="services">A collection that contains service descriptors.</param>
    /// <returns>A service collection that includes the specified service.</returns>
    public static IServiceCollection AddNetworkNamespaceService(this IServiceCollection services)
    {
        // TryAdd keeps any registration that is already present, so calling this more than once,
        // or after a custom implementation, changes nothing.
        services.TryAddSingleton<INetworkNamespaceService, NetworkNamespaceService>();
        return services;
    }
}
