using Miletra.Protocols.Abstractions.Interfaces;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

internal static class ServiceRegistration
{
    internal static void RegisterKeyed<TService, [DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TImpl>(IServiceCollection services, object serviceKey, ServiceLifetime lifetime) where TService : class where TImpl : class, TService
    {
        ValidateRegistration(services, typeof(TService), typeof(TImpl), serviceKey);

        switch (lifetime)
        {
            case ServiceLifetime.Transient:
                services.TryAddKeyedTransient<TService, TImpl>(serviceKey);
                break;
            case ServiceLifetime.Scoped:

                services.TryAddKeyedScoped<TService, TImpl>(serviceKey);
                break;
            case ServiceLifetime.Singleton:

                services.TryAddKeyedSingleton<TService, TImpl>(serviceKey);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(lifetime), lifetime, "Unsupported service lifetime.");
        }
    }

    internal static void AddDefaultSettings(IServiceCollection services, IDefaultSettings defaultSettings)

    {
        services.TryAdd(ServiceDescriptor.KeyedSingleton(typeof(IDefaultSettings), defaultSettings.Protocol, defaultSettings));
    }

    private static void ValidateRegistration(IServiceCollection services, Type service, Type implType, object serviceKey)
    {
        var currentlyRegistered = services.FirstOrDefault(sd => sd.ServiceType == service && KeysEqual(sd.ServiceKey, serviceKey) && sd.KeyedImplementationType != null && sd.KeyedImplementationType != implType);

        if (currentlyRegistered is not null)
        {
            throw new InvalidOperationException($"Cannot register {service.Name} {serviceKey}: the service is already registered to use type '{currentlyRegistered.KeyedImplementationType!.Name}', not type '{implType.Name}'. There can be only one implementation.");
        }
    }

    private static bool KeysEqual(object? left, object? right)
    {
        if (left == null)
        {
            return right == null;
        }
        return left.Equals(right);
    }
}
