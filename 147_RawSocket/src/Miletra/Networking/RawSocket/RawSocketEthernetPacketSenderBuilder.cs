#nullable enable

using Miletra.Networking.Abstractions;
using Miletra.Networking.RawSocket.BPF;
using Miletra.NetworkInterfaceCache;
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using NetworkInterfaceFilter = Miletra.Networking.Abstractions.NetworkInterfaceFilter;

namespace Miletra.Networking.RawSocket
{
    /// <summary>
    /// A builder for <see cref="RawSocketEthernetPacketSender"/> instances.
    /// This builder extends <see cref="RawSocketBuilder"/> and provides convenient methods
    /// for configuring common ethernet packet sender options. All raw socket configurations are
    /// available for direct use through a RawSocketBuilder type.
    /// </summary>
    public class RawSocketEthernetPacketSenderBuilder : IEthernetPacketSenderBuilder
    {
        private readonly RawSocketBuilder _rawSocketBuilder;
        /// <summary>
        /// Kept apart from the raw socket builder because the sender also needs it to size its
        /// receive array.
        /// </summary>
        private int _receiveBufferSize = 65536;
        private SocketFlags _sendFlags = SocketFlags.None;
        private SocketFlags _receiveFlags = SocketFlags.None;
        private NetworkInterfaceFilter? _filter;

        /// <summary>
        /// Set only by the AddressFamily and ProtocolType constructor; Build checks it against the
        /// filter's address family.
        /// </summary>
        private readonly AddressFamily? _addressFamily;

        private readonly INetworkInterfaceCache _networkInterfaceCache;

        /// <summary>
        /// This constructor is used when none of the enums are avaialble.
        /// </summary>
        /// <param name="networkInterfaceCache">Network interfaces cache.
        /// Ethernet packets work on the L2 (data link) level, so IP address
        /// might not be enough to identify the network interface.
        /// We can provide more specific filters, like MAC address and NIC name.
        /// 'Any' might be specified for the IP address, to open the NIC for multiple addresses.
        /// This scenario is common for the hyper-v environment.
        /// Any defined values on the L2 are used to identify the interface.
        /// We can create several senders with different network address and different nic mac or filter,
        /// using one socket.</param>
        /// <param name="addressFamily">The Socket Address Family</param>
        /// <param name="protocolType">The Raw Socket Protocol Type.</param>
        public RawSocketEthernetPacketSenderBuilder(INetworkInterfaceCache networkInterfaceCache, AddressFamily addressFamily, ProtocolType protocolType)
        {
            _networkInterfaceCache = networkInterfaceCache;
            _addressFamily = addressFamily;
            _rawSocketBuilder = new RawSocketBuilder(addressFamily, protocolType);
        }

        /// <summary>
        /// This constructor is commonly used for the AF_PACKET/SOCK_RAW sockets.
        /// </summary>
        /// <param name="networkInterfaceCache">Network interfaces cache.</param>
        /// <param name="protocolType">The Raw Socket Protocol Type. We should use Ip, Arp, or All. Others are valid as well, if they are supported by the system.
        /// Kernel might silently change it to the Ip, Arp, or XDP flags.</param>
        [SupportedOSPlatform("Linux")]
        public RawSocketEthernetPacketSenderBuilder(INetworkInterfaceCache networkInterfaceCache, EthernetProtocolType protocolType)
        {
            _networkInterfaceCache = networkInterfaceCache;
            // we use AF_PACKET / SOCK_RAW for ethernet packets on Linux.
            _rawSocketBuilder = new RawSocketBuilder(protocolType);
        }

        /// <summary>
        /// Advanced constructor that can be used directly creating a socket using EthernetProtocolType
        /// combined with a AddressFamily e.g. AF_PACKET, AF_UNIX, Af_LINK, AF_INET.
        /// </summary>
        /// <param name="networkInterfaceCache">Network interfaces cache.</param>
        /// <param name="addressFamily">The Socket Address Family.</param>
        /// <param name="protocolType">The Raw Socket Protocol Type.</param>
        [SupportedOSPlatform("Linux")]
        public RawSocketEthernetPacketSenderBuilder(INetworkInterfaceCache networkInterfaceCache, AddressFamily addressFamily, EthernetProtocolType protocolType)
        {
            _networkInterfaceCache = networkInterfaceCache;
            _rawSocketBuilder = new RawSocketBuilder(addressFamily, protocolType);
        }

        /// <summary>
        /// Specifies the criteria used to filter network interfaces when selecting an Ethernet packet sender.
        /// The filter may match by MAC address, IP address, index, name, address family, or a combination of these.
        /// These are equivalent to AND conditions, so and only interfaces that match all specified criteria will be considered.
        /// Only ONE remote address can be specified per sender instance.
        /// </summary>
        /// <param name="filter">A <see cref="NetworkInterfaceFilter"/> that specifies one or more attributes of 
        /// the network interface to use. For example, you can filter by a specific MAC address, IP address, index, 
        /// or name. If no filter is specified (i.e., if all properties are <see langword="null"/>), 
        /// the first network interface discovered will be used.</param>
        public IEthernetPacketSenderBuilder WithNetworkInterfaceFilter(NetworkInterfaceFilter filter)
        {
            _filter = filter;
            return this;
        }

        /// <summary>
        /// Sets the receive buffer size for the ethernet packet sender.
        /// </summary>
        /// <param name="size">The receive buffer size in bytes.</param>
        public RawSocketEthernetPacketSenderBuilder WithReceiveBufferSize(int size)
        {
            // The same value sets the socket's receive buffer and the sender's array, so the two
            // stay in step.
            ArgumentOutOfRangeException.ThrowIfNegativeOrZero(size);
            _receiveBufferSize = size;
            _rawSocketBuilder.WithReceiveBufferSize(size);
            return this;
        }

        /// <summary>
        /// Sets the send buffer size for the ethernet packet sender.
        /// </summary>
        /// <param name="size">The send buffer size in bytes.</param>
        public RawSocketEthernetPacketSenderBuilder WithSendBufferSize(int size)
        {
            _rawSocketBuilder.WithSendBufferSize(size);
            return this;
        }

        /// <summary>
        /// Applies a Berkeley Packet Filter (BPF) program to the socket.
        /// </summary>
        /// <param name="instructions">The list of BPF instructions.</param>
        [SupportedOSPlatform("Linux")]
        public RawSocketEthernetPacketSenderBuilder WithBerkeleyPacketFilter(System.Collections.Generic.List<BpfInstruction> instructions)
        {
            // Repeats the attribute at run time, so a call on another platform throws here, not
            // when the socket is built.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                _rawSocketBuilder.WithBerkeleyPacketFilter(instructions);
            }
            else
            {
                throw new PlatformNotSupportedException("Raw sockets are only supported on Linux");
            }

            return this;
        }

        /// <summary>
        /// Configures a boolean socket option.
        /// </summary>
        public RawSocketEthernetPacketSenderBuilder WithOption(SocketOptionLevel level, SocketOptionName name, bool value)
        {
            _rawSocketBuilder.WithOption(level, name, value);
            return this;
        }

        /// <summary>
        /// Configures an integer socket option.
        /// </summary>
        public RawSocketEthernetPacketSenderBuilder WithOption(SocketOptionLevel level, SocketOptionName name, int value)
        {
            _rawSocketBuilder.WithOption(level, name, value);
            return this;
        }

        /// <summary>
        /// Configures a byte array socket option.
        /// </summary>
        public RawSocketEthernetPacketSenderBuilder WithOption(SocketOptionLevel level, SocketOptionName name, byte[] value)
        {
            _rawSocketBuilder.WithOption(level, name, value);
            return this;
        }

        /// <summary>
        /// Configures a LingerOption socket option.
        /// </summary>
        public RawSocketEthernetPacketSenderBuilder WithOption(SocketOptionLevel level, SocketOptionName name, object value)
        {
            _rawSocketBuilder.WithOption(level, name, value);
            return this;
        }

        /// <summary>
        /// Configures a raw protocol-specific socket option.
        /// </summary>
        public RawSocketEthernetPacketSenderBuilder WithRawOption(int level, int name, byte[] value)
        {
            _rawSocketBuilder.WithRawOption(level, name, value);
            return this;
        }

        /// <summary>
        /// Sets the local port for the raw socket.
        /// </summary>
        public RawSocketEthernetPacketSenderBuilder WithLocalPort(ushort port)
        {
            _rawSocketBuilder.WithLocalPort(port);
            return this;
        }

        /// <summary>
        /// Sets the socket flags to use when sending Ethernet packets.
        /// </summary>
        public RawSocketEthernetPacketSenderBuilder WithSendFlags(SocketFlags flags)
        {
            _sendFlags = flags;
            return this;
        }

        /// <summary>
        /// Sets the socket flags to use when receiving Ethernet packets.
        /// </summary>
        public RawSocketEthernetPacketSenderBuilder WithReceiveFlags(SocketFlags flags)
        {
            _receiveFlags = flags;
            return this;
        }

        /// <summary>
        /// Builds a new <see cref="RawSocketEthernetPacketSender"/> based on the configured options.
        /// </summary>
        /// <returns>A configured <see cref="RawSocketEthernetPacketSender"/>.</returns>
        public IEthernetPacketSender Build()
        {
            // A filter is required, even one with every property null, since the NIC lookup below
            // needs it.
            if (_filter is null)
                throw new InvalidOperationException("Ethernet packet sender filter must be specified.");

            // The check runs only when both sides give a family; a null on either side lets any
            // family through.
            if (_addressFamily is not null && _filter.NicAddressFamily is not null)
            {
                if (!_addressFamily.Equals(_filter.NicAddressFamily))
                    throw new InvalidOperationException("Address family specified by the builder and filter do not match.");
            }

            // simply apply settings to the builder.
            if (!string.IsNullOrWhiteSpace(_filter.NetworkNamespace))
            {
                // The namespace is set before the NIC lookup, which is also given the namespace so
                // the interface is looked up inside it.
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    _rawSocketBuilder.WithNetworkNamespace(_filter.NetworkNamespace);
                }
                else
                {
                    throw new PlatformNotSupportedException("The ability to listen in the network namespace is exclusive to Linux.");
                }
            }

            // The fifth filter field is passed as null, so it never narrows the lookup.
            if (!_networkInterfaceCache.TryGetNic(new Miletra.NetworkInterfaceCache.NetworkInterfaceFilter(
                    _filter.NicMacAddress,
                    _filter.NicIp,
                    _filter.NicIndex,
                    _filter.NicName,
                    null,
                    _filter.NicAddressFamily,
                    _filter.NetworkNamespace
                    ), out var localNetworkInterface)
                )
            {
                // No interface matching every criterion was found; no socket has been built yet,
                // so nothing is left open.
                throw new InvalidOperationException("Requested port not found.");
            }

            // The local IP is bound only when the filter names one, so a filter without an IP
            // leaves the socket bound to the interface alone.
            if (_filter.NicIp is not null)
            {
                _rawSocketBuilder.WithLocalIP(_filter.NicIp);
            }

            // The interface index, not its name, binds the socket to the chosen card.
            _rawSocketBuilder.WithNetworkInterface(localNetworkInterface.Index);

            var socket = _rawSocketBuilder.Build();
            // Source addresses come from the interface found, not from the filter, so a sender
            // always reports the card's own IP and MAC.
            return new RawSocketEthernetPacketSender(socket, localNetworkInterface.IpAddress, localNetworkInterface.MacAddress, _receiveBufferSize, _sendFlags, _receiveFlags);
        }

        /// <summary>
        /// Applies raw socket configuration using the base <see cref="RawSocketBuilder"/>.
        /// </summary>
        /// <param name="configure">A delegate that receives the base RawSocketBuilder for further configuration.</param>
        public RawSocketEthernetPacketSenderBuilder ConfigureRawSocket(Action<RawSocketBuilder> configure)
        {
            // Runs at once against the shared raw socket builder, so options set here and by the
            // With methods apply in call order.
            ArgumentNullException.ThrowIfNull(configure);
            configure(_rawSocketBuilder);
            return this;
        }
    }
}
