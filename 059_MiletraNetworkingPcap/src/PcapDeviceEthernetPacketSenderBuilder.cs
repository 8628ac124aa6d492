using Miletra.Networking.Abstractions;
using Miletra.NetworkInterfaceCache;
using Miletra.NetworkInterfaces.Model;
using SharpPcap;
using SharpPcap.LibPcap;
using System.Net;
using System.Net.Sockets;

namespace Miletra.Networking.Pcap
{
    /// <summary>
    /// Builder / factory for PcapDeviceEthernetPacketSender instances
    /// </summary>
    public class PcapDeviceEthernetPacketSenderBuilder : IEthernetPacketSenderBuilder
    {
        private readonly INetworkInterfaceCache _networkInterfaceCache;
        private LibPcapLiveDevice? _device;
        private DeviceModes _deviceMode = DeviceModes.Promiscuous;
        private string? _packetFilter = null;
        private int _readTimeoutMilliseconds = 100;
        private Miletra.Networking.Abstractions.NetworkInterfaceFilter? _nicFilter;

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="networkInterfaceCache"></param>
        public PcapDeviceEthernetPacketSenderBuilder(INetworkInterfaceCache networkInterfaceCache)
        {
            this._networkInterfaceCache = networkInterfaceCache;
        }

        /// <summary>
        /// Specifies the network interface filter
        /// </summary>
        /// <param name="filter">The filter to apply</param>
        /// <returns></returns>
        public IEthernetPacketSenderBuilder WithNetworkInterfaceFilter(Miletra.Networking.Abstractions.NetworkInterfaceFilter filter)
        {
            _nicFilter = filter;
            return this;
        }

        /// <summary>
        /// Specifies the pcap device to use
        /// </summary>
        /// <param name="device">The device</param>
        /// <returns>The current builder instance</returns>
        public PcapDeviceEthernetPacketSenderBuilder WithDevice(LibPcapLiveDevice device)
        {
            ArgumentNullException.ThrowIfNull(device);
            _device = device;
            return this;
        }

        /// <summary>
        /// Device mode to open the device with
        /// </summary>
        /// <param name="mode">The packet device mode</param>
        /// <returns>The current builder instance</returns>
        public PcapDeviceEthernetPacketSenderBuilder WithDeviceMode(DeviceModes mode)
        {
            _deviceMode = mode;
            return this;
        }

        /// <summary>
        /// Packet filter to apply to device
        /// </summary>
        /// <param name="filter">The BPF filter to apply</param>
        /// <returns>The current builder instance</returns>
        public PcapDeviceEthernetPacketSenderBuilder WithPacketFilter(string filter)
        {
            _packetFilter = filter;
            return this;
        }

        /// <summary>
        /// Sets the read timeout the device will use when reading packets
        /// </summary>
        /// <param name="milliseconds">The read timeout in milliseconds</param>
        /// <returns>The current builder instance</returns>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public PcapDeviceEthernetPacketSenderBuilder WithReadTimeout(int milliseconds)
        {
            ArgumentOutOfRangeException.ThrowIfNegative(milliseconds);
            _readTimeoutMilliseconds = milliseconds;
            return this;
        }

        /// <summary>
        /// Builds and returns an IEthernetPacketSender configured according to this builder
        /// </summary>
        /// <returns>An initialized <see cref="IEthernetPacketSender"/> implementation</returns>
        /// <exception cref="InvalidOperationException">Thrown when no device has been provided or resolved</exception>
        public IEthernetPacketSender Build()
        {
            var device = ResolveDevice();

            if (device == null)
                throw new InvalidOperationException("Can not build device: Can not find specified network interface to use.");

            // Without a NIC filter, or with no family set, an IPv4 source address is required.
            var desiredFamily = this._nicFilter?.NicAddressFamily ?? AddressFamily.InterNetwork;
            var sourceIp = GetIpAddressForDevice(device, desiredFamily);

            if (sourceIp == null)
            {
                // The message names IPv6 for every family other than IPv4.
                throw new InvalidOperationException($"Can not build device: Device {device.Name} has no {(desiredFamily == AddressFamily.InterNetwork ? "IPv4" : "IPv6")} address assigned.");
            }

            // The sender clones the device, so the builder's device can be reused for further
            // builds.
            return new PcapDeviceEthernetPacketSender(
                device,
                sourceIp,
                _deviceMode,
                _packetFilter,
                _readTimeoutMilliseconds);
        }

        /// <summary>
        /// Resolves the device
        /// </summary>
        /// <returns>The resolved device or null if none found</returns>
        private LibPcapLiveDevice? ResolveDevice()
        {
            // An explicit device wins over any NIC filter, which is then only used for the address
            // family.
            if (_device is not null)
                return _device;

            // With neither a device nor a NIC filter, Build throws.
            if (this._nicFilter is null)
                return null;

            // Both lookups must succeed: the NIC must match the filter and a capture device must
            // exist for that NIC.
            if (this._networkInterfaceCache.TryGetNic(this.CreateCacheFilter(), out LocalNetworkInterface? nic) && this._networkInterfaceCache.TryGetDeviceForNic(nic, out LibPcapLiveDevice? device))
                return device;

            return null;
        }

        /// <summary>
        /// Gets the IP address for a device
        /// </summary>
        /// <param name="device">The device</param>
        /// <param name="family">The family</param>
        /// <returns>The found IP address or null</returns>
        private static IPAddress? GetIpAddressForDevice(LibPcapLiveDevice device, AddressFamily family)
        {
            // A device with no addresses cannot supply a source IP, so Build fails for it.
            if (device.Addresses is null || device.Addresses.Count == 0)
                return null;

            // Pick first address of the desired family
            return device.Addresses
                .Where(a => a.Addr?.ipAddress?.AddressFamily == family)
                .Select(a => a.Addr.ipAddress)
                .FirstOrDefault();
        }

        /// <summary>
        /// Creates a cache filter based on the current NIC filter
        /// </summary>
        /// <returns>The creates cache filter</returns>
        private Miletra.NetworkInterfaceCache.NetworkInterfaceFilter CreateCacheFilter()
        {
            // Maps the abstraction filter onto the cache's filter. The fifth argument is always
            // null here.
            return new Miletra.NetworkInterfaceCache.NetworkInterfaceFilter(
                this._nicFilter?.NicMacAddress,
                this._nicFilter?.NicIp,
                this._nicFilter?.NicIndex,
                this._nicFilter?.NicName,
                null,
                this._nicFilter?.NicAddressFamily,
                this._nicFilter?.NetworkNamespace);
        }
    }
}
