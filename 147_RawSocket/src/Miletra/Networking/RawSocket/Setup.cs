using System;
using System.Collections.Generic;
using Miletra.Networking.Abstractions;
using Miletra.NetworkInterfaceCache;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Miletra.Networking.RawSocket
{
    /// <summary>
    /// This static class provides methods for registering raw socket-based ethernet socket sender services in an IServiceCollection.
    /// </summary>
    public static class Setup
    {
        /// <summary>
        /// Adds keyed ethernet factory implementations to the service collection.
        /// Implementations are registered as IEthernetPacketSenderFactory singletons that can be resolved by key.
        /// </summary>
        /// <param name="services">The I<see cref="IServiceCollection"/> instance to which the services will be added.</param>
        /// <param name="implementationFactories">A dictionary mapping service keys to factory functions that create <see cref="IEthernetPacketSenderFactory"/> instances.</param>
        /// <returns>The updated <see cref="IServiceCollection"/> with added services.</returns>
        public static IServiceCollection AddRawSocketEthernetPacketSenderFactory(this IServiceCollection services, Dictionary<object, Func<IServiceProvider, object?, IEthernetPacketSenderFactory>> implementationFactories)
        {
            // Every registration path also adds the interface cache, since the builders need it to
            // find a card.
            services.AddNetworkInterfaceCache();

            // register the factory with multiple key names
            foreach (var implementationFactory in implementationFactories)
            {
                // Each key gets its own singleton; adding a key that is already registered adds
                // another registration and does not replace it.
                services.AddKeyedSingleton<IEthernetPacketSenderFactory>(implementationFactory.Key, implementationFactory.Value);
            }

            return services;
        }

        /// <summary>
        /// Adds the RawSocket ethernet factory implementation to the service collection.
        /// An implementation is registered as IEthernetPacketSenderFactory singleton that can be resolved by key.
        /// </summary>
        /// <param name="services">The I<see cref="IServiceCollection"/> instance to which the services will be added.</param>
        /// <param name="implementationFactory">Implementation factory.</param>
        public static IServiceCollection AddRawSocketEthernetPacketSenderFactory(this IServiceCollection services, Func<IServiceProvider, IEthernetPacketSenderFactory> implementationFactory)
        {
            services.AddNetworkInterfaceCache();

            // TryAdd leaves an existing unkeyed factory in place, so only the first call's factory
            // is used and later ones are ignored.
            services.TryAddSingleton(implementationFactory);
            return services;
        }
    }
}
