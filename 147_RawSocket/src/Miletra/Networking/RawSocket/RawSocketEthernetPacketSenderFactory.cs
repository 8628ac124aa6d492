using Miletra.Networking.Abstractions;
using Miletra.NetworkInterfaceCache;
using System;
using System.Net.Sockets;
using System.Runtime.Versioning;

namespace Miletra.Networking.RawSocket
{
    /// <summary>
    /// A factory class for creating instances of <see cref="IEthernetPacketSender"/> using raw sockets.
    /// </summary>
    public class RawSocketEthernetPacketSenderFactory : IEthernetPacketSenderFactory
    {
        private readonly INetworkInterfaceCache _networkInterfaceCache;

        /// <summary>
        /// Exactly one of the two protocol fields is set by each constructor; Create relies on this
        /// to pick a builder constructor.
        /// </summary>
        private readonly AddressFamily? _addressFamily;
        private readonly EthernetProtocolType? _protocolTypeEnum;
        private readonly ProtocolType? _protocolType;

        /// <summary>
        /// Initializes a new instance of the <see cref="RawSocketEthernetPacketSenderFactory"/> class using the specified protocol type (without specifying the address family).
        /// </summary>
        /// <param name="networkInterfaceCache">The cache of network interfaces used to retrieve the interface for ethernet packet sending.</param>
        /// <param name="protocolType">The Ethernet protocol type to be used when creating the raw socket.</param>
        /// <param name="addressFamily">Address family.</param>
        [SupportedOSPlatform("Linux")]
        public RawSocketEthernetPacketSenderFactory(INetworkInterfaceCache networkInterfaceCache, EthernetProtocolType protocolType, AddressFamily? addressFamily = null)
        {
            _networkInterfaceCache = networkInterfaceCache;
            _addressFamily = addressFamily;
            _protocolTypeEnum = protocolType;
            _protocolType = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RawSocketEthernetPacketSenderFactory"/> class using the specified protocol type and address family.
        /// </summary>
        /// <param name="networkInterfaceCache">The cache of network interfaces used to retrieve the interface for ethernet packet sending.</param>
        /// <param name="protocolType">The protocol type used when creating the raw socket.</param>
        /// <param name="addressFamily">The address family used when creating the raw socket.</param>
        public RawSocketEthernetPacketSenderFactory(INetworkInterfaceCache networkInterfaceCache, ProtocolType protocolType, AddressFamily addressFamily)
        {
            _networkInterfaceCache = networkInterfaceCache;
            _addressFamily = addressFamily;
            _protocolType = protocolType;
            _protocolTypeEnum = null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="IEthernetPacketSender"/> using the default configuration and optionally applying additional configuration.
        /// </summary>
        /// <param name="configure">An optional action to customize the <see cref="RawSocketEthernetPacketSenderBuilder"/> before creation.</param>
        /// <returns>A new instance of <see cref="IEthernetPacketSender"/>.</returns>
        public IEthernetPacketSender Create(Action<IEthernetPacketSenderBuilder>? configure = null)
        {
            RawSocketEthernetPacketSenderBuilder? builder;
            if (_protocolTypeEnum is not null)
            {
                // With no address family the Linux packet-socket constructor is used; otherwise
                // the family and Ethernet protocol go in together.
                builder = _addressFamily is null
                    ? new RawSocketEthernetPacketSenderBuilder(_networkInterfaceCache, _protocolTypeEnum.Value)
                    : new RawSocketEthernetPacketSenderBuilder(_networkInterfaceCache, _addressFamily.Value, _protocolTypeEnum.Value);
            }
            else if (_protocolType is not null && _addressFamily is not null)
            {
                builder = new RawSocketEthernetPacketSenderBuilder(_networkInterfaceCache, _addressFamily.Value, _protocolType.Value);
            }
            else
            {
                // Reached only if neither protocol field was set, which neither constructor
                // allows.
                throw new InvalidOperationException("either EthernetProtocolType or ProtocolType enums should be specified, but not both.");
            }

            // Each call builds a fresh builder and a fresh socket, so senders made by one factory
            // share no socket.
            if (configure is not null)
            {
                configure(builder);
            }

            // Throws if the configure action gave no network interface filter.
            return builder.Build();
        }
    }
}
