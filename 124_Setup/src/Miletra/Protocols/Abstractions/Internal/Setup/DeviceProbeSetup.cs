using Miletra.Protocols.Abstractions.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Miletra.Protocols.Abstractions.Internal.Setup;

using System;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Provides extension methods for setting up device probe services in the service collection.
/// </summary>
public static class DeviceProbeSetup
{
    /// <summary>
    /// Configures a device probe with the specified default settings in an IServiceCollection
    /// </summary>
    /// <typeparam name="TProbe">The type of the device probe to be configured.</typeparam>
    /// <param name="services">The IServiceCollection to add the device probe to.</param>
    /// <param name="defaultSettings">The default settings for the device probe.</param>
    /// <param name="serviceLifetime">Specifies the lifetime of the service</param>
    /// <returns>The updated IServiceCollection instance.</returns>
    public static IServiceCollection ConfigureDeviceProbe<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TProbe>(
        this IServiceCollection services,
        IDefaultSettings defaultSettings,
        ServiceLifetime serviceLifetime)
        where TProbe : class, IDeviceProbe
    {
        ArgumentNullException.ThrowIfNull(services);
        ArgumentNullException.ThrowIfNull(defaultSettings);

        ServiceRegistration.RegisterKeyed<IDeviceProbe, TProbe>(services, defaultSettings.Protocol, serviceLifetime);
        ServiceRegistration.AddDefaultSettings(services, defaultSettings);

        return services;
    }

    /// <summary>
    /// Configures the device probe by registering the specified type and settings in the service collection.
    /// </summary>
    /// <typeparam name="TProbe">The type of the device probe to be configured.</typeparam>
    /// <typeparam name="TCredential">The type of credential used by the device probe.</typeparam>
    /// <typeparam name="TMapper">The type of the input mapper used for mapping input data for the device probe.</typeparam>
    /// <param name="services">The service collection to add the device probe and settings to.</param>
    /// <param name="defaultSettings">The default settings to be used for the device probe.</param>
    /// <param name="serviceLifetime">Specifies the lifetime of the service</param>
    /// <param name="configure">The configuration function for mapping settings to input mappers.</param>
    /// <returns>The updated service collection with the device probe and settings registered.</returns>
    public static IServiceCollection ConfigureDeviceProbe<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TProbe, TCredential, [DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TMapper>(
        this IServiceCollection services,
        IDefaultSettings defaultSettings,
        ServiceLifetime serviceLifetime,
        Func<IServiceProvider, TMapper> configure)
        where TProbe : class, IDeviceProbe<TCredential> where TMapper : class
    {
        ArgumentNullException.ThrowIfNull(services);
        ArgumentNullException.ThrowIfNull(defaultSettings);
        ArgumentNullException.ThrowIfNull(configure);

        ServiceRegistration.RegisterKeyed<IDeviceProbe<TCredential>, TProbe>(services, defaultSettings.Protocol, serviceLifetime);
        ServiceRegistration.AddDefaultSettings(services, defaultSettings);

        services.TryAddSingleton<TMapper>(f => configure(f));

        return services;
    }
}
