using System;
using System.Diagnostics.CodeAnalysis;
using Miletra.Protocols.Abstractions.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Miletra.Protocols.Abstractions.Internal.Setup;

/// <summary>
/// Provides extension methods for registering deep scanners in the service collection.
/// </summary>
public static class DeepScannerSetup
{
    /// <summary>
    /// Configures the deep scanner by registering the specified types and settings in the service collection.
    /// </summary>
    /// <typeparam name="TScanner">The type of the deep scanner to be configured.</typeparam>
    /// <param name="services">The service collection to register the scanner and settings.</param>
    /// <param name="defaultSettings">The default settings to be applied to the deep scanner.</param>
    /// <param name="serviceLifetime">Specifies the lifetime of the service</param>
    /// <returns>The updated service collection with the configured deep scanner and settings.</returns>
    public static IServiceCollection ConfigureDeepScanner<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TScanner>(
        this IServiceCollection services,
        IDefaultSettings defaultSettings,
        ServiceLifetime serviceLifetime)
        where TScanner : class, IDeepScannerOt
    {
        ArgumentNullException.ThrowIfNull(services);
        ArgumentNullException.ThrowIfNull(defaultSettings);

        ServiceRegistration.RegisterKeyed<IDeepScannerOt, TScanner>(services, defaultSettings.Protocol, serviceLifetime);
        ServiceRegistration.AddDefaultSettings(services, defaultSettings);

        return services;
    }

    /// <summary>
    /// Configures the deep scanner by registering the specified types and settings in the service collection.
    /// </summary>
    /// <typeparam name="TScanner">The type of the deep scanner to be configured.</typeparam>
    /// <typeparam name="TCredential">The generic type parameter for IDeepScannerOt.</typeparam>
    /// <typeparam name="TMapper">The generic type for configuring the mapper.</typeparam>
    /// <param name="services">The service collection to register the scanner and settings.</param>
    /// <param name="defaultSettings">The default settings to be applied to the deep scanner.</param>
    /// <param name="serviceLifetime">Specifies the lifetime of the service</param>
    /// <param name="configure">The configuration function for setting up the mapper.</param>
    /// <returns>The updated service collection with the configured deep scanner and settings.</returns>
    public static IServiceCollection ConfigureDeepScanner<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TScanner, TCredential, [DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TMapper>(
        this IServiceCollection services,
        IDefaultSettings defaultSettings,
        ServiceLifetime serviceLifetime,
        Func<IServiceProvider, TMapper> configure)
        where TScanner : class, IDeepScannerOt<TCredential> where TMapper : class
    {
        ArgumentNullException.ThrowIfNull(services);
        ArgumentNullException.ThrowIfNull(defaultSettings);
        ArgumentNullException.ThrowIfNull(configure);

        ServiceRegistration.RegisterKeyed<IDeepScannerOt<TCredential>, TScanner>(services,
            defaultSettings.Protocol, serviceLifetime);
        ServiceRegistration.AddDefaultSettings(services, defaultSettings);

        services.TryAddSingleton<TMapper>(f => configure(f));

        return services;
    }
}
