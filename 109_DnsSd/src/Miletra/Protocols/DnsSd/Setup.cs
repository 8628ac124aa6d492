using Miletra.NetworkInterfaceCache;
using Miletra.NetworkInterfaces;
using Miletra.NetworkInterfaces.Model;
using Miletra.Networking;
using Miletra.Networking.Abstractions;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace Miletra.Protocols.DnsSd
{
    /// <summary>
    /// DNS-SD setup for .NET dependency injection.
    /// </summary>
    public static class Setup
    {
        /// <summary>
        /// Use the default implementation for multicast DNS packets (raw Ethernet sockets).
        /// </summary>
        /// <param name="services">The service collection.</param>
        /// <returns>An updated service collection.</returns>
        public static IServiceCollection AddDnsSdClient(this IServiceCollection services)
        {
            // Defaults to the packet-capture implementation.
            return AddDnsSdClient(services, MdnsNetworkImplementation.Pcap);
        }

        /// <summary>
        /// Use the given network implementation for multicast DNS packets (if a NetworkFactory is needed).
        /// </summary>
        /// <param name="services">The service collection.</param>
        /// <param name="networkImplementation">The network implementation.</param>
        /// <returns>An updated service collection.</returns>
        public static IServiceCollection AddDnsSdClient(this IServiceCollection services, MdnsNetworkImplementation networkImplementation)
        {
            // Interface service and cache are registered first so the chosen channel factory can
            // depend on them.
            services.AddNetworkInterfaceService();
            services.AddNetworkInterfaceCache();

            // Exactly one IMulticastDnsChannelFactory is registered, chosen by the implementation.
            switch (networkImplementation)
            {
                case MdnsNetworkImplementation.Udp:
                    services.AddTransient<IMulticastDnsChannelFactory, MulticastDnsClientFactory>();
                    break;
                case MdnsNetworkImplementation.Pcap:
                    services.AddTransient<IMulticastDnsChannelFactory, MulticastDnsChannelFactory>();
                    break;
                case MdnsNetworkImplementation.RawSockets:
                    // Raw sockets are accepted only on Linux; on other systems registration fails
                    // at once instead of when a channel is created.
                    if (OperatingSystem.IsLinux())
                    {
                        // Only this path registers ISocketFactory, so its factory is the one here
                        // that needs it.
                        services.AddTransient<ISocketFactory, SocketFactory>();
                        services.AddTransient<IMulticastDnsChannelFactory, LinuxMulticastDnsClientFactory>();
                    }
                    else
                    {
                        throw new PlatformNotSupportedException($"Implementation {networkImplementation} is Linux-only.");
                    }
                    break;
                default:
                    // Values outside the enum, for example a cast byte, are rejected here.
                    throw new NotSupportedException($"Implementation {networkImplementation} is not supported.");
            }

            // Client and parser are transient: each resolution gets a new instance.
            services.AddTransient<IDnsSdClient, DnsSdClient>()
                .AddTransient<IDnsSdParser, DnsSdParser>();

            return services;
        }
    }
}
