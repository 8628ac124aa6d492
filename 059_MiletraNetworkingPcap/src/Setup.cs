/*
 * Registers the pcap-based Ethernet packet sender factory with dependency injection, along with
 * the network interface cache its builders use to find devices.
 */
using Miletra.Networking.Abstractions;
using Miletra.NetworkInterfaceCache;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Miletra.Networking.Pcap
{
    /// <summary>
    /// Setup
    /// </summary>
    public static class Setup
    {
        /// <summary>
        /// Adds Pcap device ethernet packet sender factory services
        /// </summary>
        public static IServiceCollection AddPcapDeviceEthernetPacketSenderFactory(
            this IServiceCollection services)
        {
            // The factory needs an INetworkInterfaceCache in its constructor, so the cache is
            // registered here too.
            _ = services.AddNetworkInterfaceCache();
            // TryAddSingleton keeps any IEthernetPacketSenderFactory already registered, so
            // repeated calls add no duplicate.
            services.TryAddSingleton<IEthernetPacketSenderFactory, PcapDeviceEthernetPacketSenderFactory>();
            return services;
        }
    }
}
