using Miletra.Networking.Abstractions;
using Miletra.NetworkInterfaceCache;

namespace Miletra.Networking.Pcap
{
    /// <summary>
    /// Factory for creating PcapDeviceEthernetPacketSender instances using the builder pattern.
    /// </summary>
    public class PcapDeviceEthernetPacketSenderFactory : IEthernetPacketSenderFactory
    {
        private readonly INetworkInterfaceCache _networkInterfaceCache;

        public PcapDeviceEthernetPacketSenderFactory(INetworkInterfaceCache networkInterfaceCache)
        {
            _networkInterfaceCache = networkInterfaceCache;
        }

        /// <summary>
        /// Create an IEthernetPacketSender configured with the builder
        /// </summary>
        /// <param name="configure">configure action to set builder options</param>
        /// <returns>An initialized IEthernetPacketSender</returns>
        public IEthernetPacketSender Create(Action<IEthernetPacketSenderBuilder>? configure = null)
        {
            // A fresh builder per call keeps options from one Create leaking into the next.
            var builder = new PcapDeviceEthernetPacketSenderBuilder(_networkInterfaceCache);

            // With no configure action, neither device nor NIC filter is set, so Build throws.
            configure?.Invoke(builder);

            return builder.Build();
        }
    }
}
