namespace Miletra.Networking;

using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Text;
using Abstractions;
using Miletra.Networking.Resilience;

/// <summary>
///     Provides a builder for creating a <see cref="IUdpClient" />.
/// </summary>
public sealed class UdpClientBuilder : IUdpClientBuilder, IClientBuilder
{
    /// <summary>
    /// Not readonly because ValidateAddressFamilyCompatibility adopts the family of the first
    /// address given when it is still Unknown.
    /// </summary>
    private AddressFamily _family = AddressFamily.Unknown;
    private IPAddress? _localIp;
    private ushort _localPort;
    private readonly ushort? _remotePort;
    private readonly string? _remoteHostname;

    private string? _networkNamespace;
    private bool? _allowNatTraversal;
    private short? _timeToLive;
    private bool? _dontFragment;
    private bool? _enableBroadcast;
    private bool? _multicastLoopback;
    private bool? _exclusiveAddressUse;
    /// <summary>
    /// Memberships are joined in the order they were added; a duplicate entry joins the same group
    /// a second time.
    /// </summary>
    private readonly List<MulticastGroupMembership> _multicastGroups = [];
    private SocketBuilder? _socketBuilder;

    private readonly ResiliencePipelineCollection _resiliencePipelines = new();

    /// <summary>
    ///     Initializes a new instance of the <see cref="UdpClientBuilder" /> class.
    /// </summary>
    public UdpClientBuilder() { }

    /// <summary>
    ///     Initializes a new instance of the <see cref="UdpClientBuilder" /> class with a specified address family.
    /// </summary>
    /// <param name="family">The address family to use for the UDP socket.</param>
    /// <exception cref="ArgumentException">
    ///     <paramref name="family" /> is not <see cref="AddressFamily.InterNetwork" /> or
    ///     <see cref="AddressFamily.InterNetworkV6" />.
    /// </exception>
    public UdpClientBuilder(AddressFamily family)
    {
        switch (family)
        {
            case AddressFamily.InterNetwork:
            case AddressFamily.InterNetworkV6:
                _family = family;
                break;
            default:
                throw new ArgumentException(
                    "Only 'InterNetwork' (IPv4) or 'InterNetworkV6' (IPv6) are supported for UDP clients", nameof(family));
        }
    }

    /// <summary>
    ///     Initializes a new instance of the <see cref="UdpClientBuilder" /> class to connect to a remote host.
    /// </summary>
    /// <param name="hostname">The hostname or IP address of the remote host.</param>
    /// <param name="port">The port on the remote host.</param>
    public UdpClientBuilder(string hostname, ushort port)
    {
        // Rejects null and empty names before the default socket is created; other invalid names
        // only fail at Connect in Build.
        ArgumentException.ThrowIfNullOrEmpty(hostname);

        _remoteHostname = hostname;
        _remotePort = port;
    }

    /// <summary>
    ///     Gets the <see cref="ResiliencePipelineCollection" /> for configuring resilience strategies.
    /// </summary>
    public ResiliencePipelineCollection Resilience => _resiliencePipelines;

    /// <summary>
    ///     Builds a new <see cref="IUdpClient" /> based on the current builder configuration.
    /// </summary>
    /// <returns>An <see cref="IUdpClient" /> instance.</returns>
    public IUdpClient Build()
    {
        UdpClient socketToUse;

        if (_networkNamespace != null)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                socketToUse = NetworkNamespaceService.ExecuteInNamespace(CreateSocket, _networkNamespace);
            }
            else
            {
                throw new PlatformNotSupportedException("Network namespaces are only supported on Linux");
            }
        }
        else
        {
            socketToUse = CreateSocket();
        }

        try
        {
            // Connect is done after CreateSocket, so in a namespace the socket is created inside
            // it but connects from the calling context.
            if (_remoteHostname != null && _remotePort.HasValue)
            {
                socketToUse.Connect(_remoteHostname, _remotePort.Value);
            }

            IUdpClient udpClient = new UdpClientAdapter(socketToUse);

            if (Resilience.HasActivePipelines())
            {
                udpClient = new ResilientUdpClient(udpClient, Resilience);
            }

            return udpClient;
        }
        catch
        {
            socketToUse.Dispose();
            throw;
        }
    }

    private UdpClient CreateSocket()
    {
        UdpClient socketToUse;

        // A connected client is bound right away to a local endpoint, falling back to the wildcard
        // and port 0, so later binding is skipped.
        if (_remoteHostname != null && _remotePort.HasValue)
        {
            // Unknown falls back to IPv4 here, so an IPv6-only hostname needs an IPv6 family or
            // local address set beforehand.
            AddressFamily addressFamily = _family == AddressFamily.Unknown ? AddressFamily.InterNetwork : _family;

            socketToUse = new UdpClient(addressFamily);

            IPAddress any = addressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any;

            IPAddress boundIp = _localIp ?? any;

            socketToUse.Client.Bind(new IPEndPoint(boundIp, _localPort));
        }
        else if (_family != AddressFamily.Unknown)
        {
            socketToUse = new UdpClient(_family);
        }
        else
        {
            // No family and no remote host uses the parameterless UdpClient constructor, which
            // leaves the default family choice to the platform.
            socketToUse = new UdpClient();
        }

        try
        {
            if (_allowNatTraversal.HasValue)
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    socketToUse.AllowNatTraversal(_allowNatTraversal.Value);
                }
                else
                {
                    throw new PlatformNotSupportedException("NAT traversal is only supported on Windows");
                }
            }

            // The short value is passed straight to the socket without a range check, so invalid
            // values only fail when set.
            if (_timeToLive.HasValue)
            {
                socketToUse.Ttl = _timeToLive.Value;
            }

            if (_dontFragment.HasValue)
            {
                socketToUse.DontFragment = _dontFragment.Value;
            }

            if (_enableBroadcast.HasValue)
            {
                socketToUse.EnableBroadcast = _enableBroadcast.Value;
            }

            if (_multicastLoopback.HasValue)
            {
                socketToUse.MulticastLoopback = _multicastLoopback.Value;
            }

            if (_exclusiveAddressUse.HasValue)
            {
                socketToUse.ExclusiveAddressUse = _exclusiveAddressUse.Value;
            }

            // The same condition as the early bind, used to skip a second bind that would throw on
            // an already bound socket.
            bool isConnected = _remoteHostname != null && _remotePort.HasValue;

            if (_socketBuilder != null)
            {
                // When connected, the socket is already bound, so the local address is not handed
                // to the SocketBuilder.
                if (!isConnected)
                {
                    if (_localIp != null)
                    {
                        _socketBuilder.WithLocalIP(_localIp);
                    }

                    if (_localPort != 0)
                    {
                        _socketBuilder.WithLocalPort(_localPort);
                    }
                }

                _socketBuilder.ConfigureSocket(socketToUse.Client);
            }
            else if (!isConnected)
            {
                if (_localIp != null)
                {
                    socketToUse.Client.Bind(new IPEndPoint(_localIp, _localPort));
                }
                else if (_localPort != 0)
                {
                    // At this point _family is InterNetwork, InterNetworkV6 or Unknown; only V6
                    // selects the IPv6 wildcard.
                    IPAddress any = _family == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any;

                    socketToUse.Client.Bind(new IPEndPoint(any, _localPort));
                }
            }

            // Groups are joined after binding, because joins and received multicast traffic depend
            // on the socket already being bound.
            foreach (MulticastGroupMembership multicastGroup in _multicastGroups)
            {
                // Precedence is interface index, then TTL, then local address, then the default;
                // each membership sets at most one of these.
                int? ifindex = multicastGroup.GetInterfaceIndex();

                if (ifindex.HasValue)
                {
                    socketToUse.JoinMulticastGroup(ifindex.Value, multicastGroup.GetMulticastAddress());
                }
                else
                {
                    int? timeToLive = multicastGroup.GetTimeToLive();

                    if (timeToLive.HasValue)
                    {
                        socketToUse.JoinMulticastGroup(multicastGroup.GetMulticastAddress(), timeToLive.Value);
                    }
                    else if (multicastGroup.LocalAddress != null)
                    {
                        socketToUse.JoinMulticastGroup(multicastGroup.GetMulticastAddress(), multicastGroup.LocalAddress);
                    }
                    else
                    {
                        socketToUse.JoinMulticastGroup(multicastGroup.GetMulticastAddress());
                    }
                }
            }

            return socketToUse;
        }
        catch
        {
            socketToUse.Dispose();

            throw;
        }
    }

    /// <summary>
    ///     Configures a <see cref="SocketBuilder" /> for the underlying socket.
    /// </summary>
    /// <param name="configureSocket">An action to configure the socket builder.</param>
    /// <returns>The <see cref="UdpClientBuilder" /> instance.</returns>
    public UdpClientBuilder WithSocket(Action<SocketBuilder> configureSocket)
    {
        _socketBuilder ??= new SocketBuilder();

        configureSocket(_socketBuilder);

        return this;
    }

    /// <summary>
    ///     Sets the local IP address to bind to.
    /// </summary>
    /// <param name="localIp">The local IP address.</param>
    /// <returns>The <see cref="UdpClientBuilder" /> instance.</returns>
    public UdpClientBuilder WithLocalIP(IPAddress localIp)
    {
        _localIp = localIp;

        ValidateAddressFamilyCompatibility(_localIp.AddressFamily, nameof(localIp));

        return this;
    }

    /// <summary>
    ///     Sets the local IP address and port to bind to.
    /// </summary>
    /// <param name="localIp">The local IP address.</param>
    /// <param name="port">The local port.</param>
    /// <returns>The <see cref="UdpClientBuilder" /> instance.</returns>
    public UdpClientBuilder WithLocalIP(IPAddress localIp, ushort port)
    {
        _localIp = localIp;

        ValidateAddressFamilyCompatibility(_localIp.AddressFamily, nameof(localIp));

        _localPort = port;

        return this;
    }

    /// <summary>
    ///     Specifies the network namespace to use for the connection. This is only supported on Linux.
    /// </summary>
    /// <param name="networkNamespace">The name of the network namespace.</param>
    /// <returns>The <see cref="UdpClientBuilder" /> instance.</returns>
    [SupportedOSPlatform("Linux")]
    public UdpClientBuilder WithNetworkNamespace(string? networkNamespace)
    {
        _networkNamespace = networkNamespace;

        return this;
    }

    /// <summary>
    ///     Enables or disables Network Address Translation (NAT) traversal for the socket. This is only supported on Windows.
    /// </summary>
    /// <param name="allowed">
    ///     <see langword="true" /> to allow NAT traversal; otherwise, <see langword="false" />. The default
    ///     is <see langword="true" />.
    /// </param>
    /// <returns>The <see cref="UdpClientBuilder" /> instance.</returns>
    [SupportedOSPlatform("windows")]
    public UdpClientBuilder AllowNatTraversal(bool allowed = true)
    {
        _allowNatTraversal = allowed;

        return this;
    }

    /// <summary>
    ///     Sets the time-to-live (TTL) value, which specifies the number of network hops a datagram can travel before being
    ///     discarded.
    /// </summary>
    /// <param name="timeToLive">
    ///     The time-to-live value. This value must be between 0 and 255.
    /// </param>
    /// <returns>The <see cref="UdpClientBuilder" /> instance.</returns>
    public UdpClientBuilder WithTtl(short timeToLive)
    {
        _timeToLive = timeToLive;

        return this;
    }

    /// <summary>
    ///     Enables or disables the "Don't Fragment" (DF) flag in the IPv4 header.
    /// </summary>
    /// <param name="enable">
    ///     <see langword="true" /> to enable the DF bit; otherwise, <see langword="false" />. The default is
    ///     <see langword="true" />.
    /// </param>
    /// <returns>The <see cref="UdpClientBuilder" /> instance.</returns>
    public UdpClientBuilder WithDontFragment(bool enable = true)
    {
        _dontFragment = enable;

        return this;
    }

    /// <summary>
    ///     Enables or disables broadcast transmission on the socket.
    /// </summary>
    /// <param name="enable">
    ///     <see langword="true" /> to enable broadcasting; otherwise, <see langword="false" />. The default is
    ///     <see langword="true" />.
    /// </param>
    /// <returns>The <see cref="UdpClientBuilder" /> instance.</returns>
    public UdpClientBuilder WithBroadcast(bool enable = true)
    {
        _enableBroadcast = enable;

        return this;
    }

    /// <summary>
    ///     Allows or denies the socket exclusive binding to a local endpoint.
    /// </summary>
    /// <param name="enable">
    ///     <see langword="true" /> to request exclusive address use; otherwise, <see langword="false" />. The
    ///     default is <see langword="true" />.
    /// </param>
    /// <returns>The <see cref="UdpClientBuilder" /> instance.</returns>
    public UdpClientBuilder WithExclusiveAddressUse(bool enable = true)
    {
        _exclusiveAddressUse = enable;

        return this;
    }

    /// <summary>
    ///     Enables or disables packet loopback to the local multicast-enabled network interface.
    /// </summary>
    /// <param name="enable">
    ///     <see langword="true" /> to enable multicast loopback; otherwise, <see langword="false" />. The
    ///     default is <see langword="true" />.
    /// </param>
    /// <returns>The <see cref="UdpClientBuilder" /> instance.</returns>
    /// <remarks>
    ///     By default, outgoing multicast packets are looped back to the local host. This allows processes on the same
    ///     machine as the sender to receive the multicast packets.
    /// </remarks>
    public UdpClientBuilder WithMulticastLoopback(bool enable = true)
    {
        _multicastLoopback = enable;

        return this;
    }

    /// <summary>
    ///     Adds membership in a multicast group for the current UDP socket.
    /// </summary>
    /// <param name="multicastAddr">The multicast IP address.</param>
    /// <returns>The <see cref="UdpClientBuilder" /> instance.</returns>
    /// <remarks>
    /// Uses interface determined by the operating system, usually controlled by routing tables.
    /// </remarks>
    public UdpClientBuilder JoinMulticastGroup(IPAddress multicastAddr)
    {
        _multicastGroups.Add(new MulticastGroupMembership(multicastAddr, null, null, null));

        // The entry is added before validation, so a rejected address remains in the list and is
        // joined at build time.
        ValidateAddressFamilyCompatibility(multicastAddr.AddressFamily, nameof(multicastAddr));

        return this;
    }

    /// <summary>
    ///     Adds membership in a multicast group for the current UDP socket.
    /// </summary>
    /// <param name="ifindex">The interface index to use, zero indicates any interface.</param>
    /// <param name="multicastAddr">The multicast IP address.</param>
    /// <returns>The <see cref="UdpClientBuilder" /> instance.</returns>
    public UdpClientBuilder JoinMulticastGroup(int ifindex, IPAddress multicastAddr)
    {
        _multicastGroups.Add(new MulticastGroupMembership(multicastAddr, ifindex, null, null));

        ValidateAddressFamilyCompatibility(multicastAddr.AddressFamily, nameof(multicastAddr));

        return this;
    }

    /// <summary>
    ///     Adds membership in a multicast group for the current UDP socket.
    /// </summary>
    /// <param name="multicastAddr">The multicast IP address.</param>
    /// <param name="timeToLive">The time-to-live (TTL) value for multicast packets, specifying the number of network hops.</param>
    /// <returns>The <see cref="UdpClientBuilder" /> instance.</returns>
    /// <remarks>
    /// Uses interface determined by the operating system, usually controlled by routing tables.
    /// </remarks>
    public UdpClientBuilder JoinMulticastGroup(IPAddress multicastAddr, int timeToLive)
    {
        _multicastGroups.Add(new MulticastGroupMembership(multicastAddr, null, timeToLive, null));

        ValidateAddressFamilyCompatibility(multicastAddr.AddressFamily, nameof(multicastAddr));

        return this;
    }

    /// <summary>
    ///     Adds membership in a multicast group for the current UDP socket.
    /// </summary>
    /// <param name="multicastAddr">The multicast IP address.</param>
    /// <param name="localAddress">The local IP address to be bound to. Must be from the same address family as <paramref name="multicastAddr" />.</param>
    /// <returns>The <see cref="UdpClientBuilder" /> instance.</returns>
    /// <exception cref="ArgumentException"><paramref name="localAddress" /> has a different address family than <paramref name="multicastAddr" />.</exception>
    public UdpClientBuilder JoinMulticastGroup(IPAddress multicastAddr, IPAddress localAddress)
    {
        // This check runs before adding, so a mismatched pair is never stored.
        if (multicastAddr.AddressFamily != localAddress.AddressFamily)
        {
            throw new ArgumentException(
                "multicastAddr and localAddress must be from the same AddressFamily.");
        }

        _multicastGroups.Add(new MulticastGroupMembership(multicastAddr, null, null, localAddress));

        ValidateAddressFamilyCompatibility(multicastAddr.AddressFamily, nameof(multicastAddr));

        return this;
    }

    /// <summary>
    /// The first valid address fixes the builder family; later addresses of the other family throw.
    /// Example: an IPv4 local IP followed by an IPv6 group fails.
    /// </summary>
    private void ValidateAddressFamilyCompatibility(AddressFamily family, string paramName)
    {
        switch (family)
        {
            case AddressFamily.InterNetwork:
            case AddressFamily.InterNetworkV6:
                if (_family == AddressFamily.Unknown)
                {
                    _family = family;
                }
                else if (family != _family)
                {
                    throw new ArgumentException(
                        $"The address family {family} is incompatible with the builder's configured family {_family}.", paramName);
                }

                break;
            default:
                throw new ArgumentException(
                    "Only 'InterNetwork' (IPv4) or 'InterNetworkV6' (IPv6) are supported for UDP clients", paramName);
        }
    }

    /// <summary>
    /// Multicast join settings are kept as a value type, with equality comparing all four fields,
    /// null fields included.
    /// </summary>
    private struct MulticastGroupMembership(
        IPAddress multicastAddr,
        int? ifIndex,
        int? timeToLive,
        IPAddress? localAddress) : IEquatable<MulticastGroupMembership>
    {
        private IPAddress m_multicastAddr = multicastAddr;
        private int? m_ifindex = ifIndex;
        private int? m_timeToLive = timeToLive;
        private readonly IPAddress? m_localAddress = localAddress;

        public IPAddress GetMulticastAddress()
        {
            return m_multicastAddr;
        }

        public void SetMulticastAddress(IPAddress value)
        {
            m_multicastAddr = value;
        }

        public int? GetInterfaceIndex()
        {
            return m_ifindex;
        }

        public void SetInterfaceIndex(int? value)
        {
            m_ifindex = value;
        }

        public int? GetTimeToLive()
        {
            return m_timeToLive;
        }

        public void SetTimeToLive(int? value)
        {
            m_timeToLive = value;
        }

        public IPAddress? LocalAddress
        {
            get => m_localAddress;
            init => m_localAddress = value;
        }

        public override string ToString()
        {
            var builder = new StringBuilder("MulticastGroupDescriptor");

            builder.Append(" { ");

            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }

            builder.Append('}');

            return builder.ToString();
        }

        private bool PrintMembers(StringBuilder builder)
        {
            builder.Append("MulticastAddr = ");
            builder.Append(GetMulticastAddress());
            builder.Append(", Ifindex = ");
            builder.Append(GetInterfaceIndex().ToString());
            builder.Append(", TimeToLive = ");
            builder.Append(GetTimeToLive().ToString());
            builder.Append(", LocalAddress = ");
            builder.Append(LocalAddress);

            return true;
        }

        public static bool operator !=(MulticastGroupMembership left, MulticastGroupMembership right)
        {
            return !(left == right);
        }

        public static bool operator ==(MulticastGroupMembership left, MulticastGroupMembership right)
        {
            return left.Equals(right);
        }

        public override int GetHashCode()
        {
            // Standard field hash combine; the multiplication wraps on overflow, which is allowed
            // in the default unchecked context.
            return (((EqualityComparer<IPAddress>.Default.GetHashCode(m_multicastAddr)
                      * -1521134295
                      + EqualityComparer<int?>.Default.GetHashCode(m_ifindex))
                     * -1521134295
                     + EqualityComparer<int?>.Default.GetHashCode(m_timeToLive))
                    * -1521134295)
                   + EqualityComparer<IPAddress?>.Default.GetHashCode(m_localAddress);
        }

        public override bool Equals(object? obj)
        {
            return obj is MulticastGroupMembership other && Equals(other);
        }

        public bool Equals(MulticastGroupMembership other)
        {
            return EqualityComparer<IPAddress>.Default.Equals(
                   m_multicastAddr,
                   other.m_multicastAddr)
                   && EqualityComparer<int?>.Default.Equals(m_ifindex, other.m_ifindex)
                   && EqualityComparer<int?>.Default.Equals(m_timeToLive, other.m_timeToLive)
                   && EqualityComparer<IPAddress?>.Default.Equals(m_localAddress, other.m_localAddress);
        }

        public void Deconstruct(
            out IPAddress multicastAddr,
            out int? ifindex,
            out int? timeToLive,
            out IPAddress? localAddress)
        {
            multicastAddr = GetMulticastAddress();
            ifindex = GetInterfaceIndex();
            timeToLive = GetTimeToLive();
            localAddress = LocalAddress;
        }
    }
}
