/*
 * Hands out config API clients from the dependency injection container, one method per client
 * kind, each resolving the concrete class and returning it through its interface. Clients are
 * resolved at call time, so their lifetime follows their own registration.
 */
using Miletra.Discovery.Hub.Application.Configuration.ConfigClients.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace Miletra.Discovery.Hub.Application.Configuration.ConfigClients;

public class ConfigApiClientFactory : IConfigApiClientFactory
{
    /// <summary>
    /// Kept instead of injecting each client, so building the factory does not construct every
    /// client up front.
    /// </summary>
    private readonly IServiceProvider _serviceProvider;

    public ConfigApiClientFactory(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public IConfigApiClientApi CreateApiClient()
    {
        return _serviceProvider.GetRequiredService<ConfigApiClientApi>();
    }

    public IConfigApiClientAuth CreateAuthClient()
    {
        return _serviceProvider.GetRequiredService<ConfigApiClientAuth>();
    }

    public IConfigApiClientConfigWithAuth CreateConfigurationClientWithAuth()
    {
        return _serviceProvider.GetRequiredService<ConfigApiClientConfigWithAuth>();
    }

    public IConfigApiClientConfigNoAuth CreateConfigurationClientNoAuth()
    {
        return _serviceProvider.GetRequiredService<ConfigApiClientConfigNoAuth>();
    }

    public IConfigApiClientEvent CreateEventClient()
    {
        // Asks for the concrete ConfigApiClientEvent rather than its interface, so the concrete
        // type itself must be registered. GetRequiredService throws if it is missing, and the same
        // holds for every method here.
        return _serviceProvider.GetRequiredService<ConfigApiClientEvent>();
    }

    public IConfigApiClientLicense CreateLicenseClient()
    {
        return _serviceProvider.GetRequiredService<ConfigApiClientLicense>();
    }

    public IConfigApiClientLinkingWithAuth CreateLinkingClientWithAuth()
    {
        return _serviceProvider.GetRequiredService<ConfigApiClientLinkingWithAuth>();
    }

    public IConfigApiClientLinkingNoAuth CreateLinkingClientNoAuth()
    {
        return _serviceProvider.GetRequiredService<ConfigApiClientLinkingNoAuth>();
    }
}
