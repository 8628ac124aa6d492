using System;
using System.Net;

namespace Miletra.Networking.Abstractions;

/// <summary>
/// Represents a builder for creating UDP clients.
/// </summary>
public interface IUdpClientBuilder : IClientBuilder
{
    /// <summary>
    /// Builds and returns a UDP client.
    /// </summary>
    /// <returns>The UDP client.</returns>
    IUdpClient Build();

    /// <summary>
    /// Configures the socket used by the UDP client.
    /// </summary>
    /// <param name="configureSocket">The action to configure the socket.</param>
    /// <returns>The UDP client builder.</returns>
    UdpClientBuilder WithSocket(Action<SocketBuilder> configureSocket);

    /// <summary>
    /// Sets the local IP address for the UDP client.
    /// </summary>
    /// <param name="localIp">The local IP address.</param>
    /// <returns>The UDP client builder.</returns>
    UdpClientBuilder WithLocalIP(IPAddress localIp);

    /// <summary>
    /// Sets the local IP address and port for the UDP client.
    /// </summary>
    /// <param name="localIp">The local IP address.</param>
    /// <param name="port">The local port.</param>
    /// <returns>The UDP client builder.</returns>
    UdpClientBuilder WithLocalIP(IPAddress localIp, ushort port);

    /// <summary>
    /// Sets the network namespace for the UDP client.
    /// </summary>
    /// <param name="networkNamespace">The network namespace.</param>
    /// <returns>The UDP client builder.</returns>
    UdpClientBuilder WithNetworkNamespace(string networkNamespace);

    /// <summary>
    /// Allows or disallows the UDP client to communicate with a server behind a NAT.
    /// </summary>
    /// <param name="allowed">True to allow NAT traversal, false otherwise.</param>
    /// <returns>The UDP client builder.</returns>
    UdpClientBuilder AllowNatTraversal(bool allowed = true);

    /// <summary>
    /// Sets the time to live for the UDP client.
    /// </summary>
    /// <param name="timeToLive">The time to live value.</param>
    /// <returns>The UDP client builder.</returns>
    UdpClientBuilder WithTtl(short timeToLive);

    /// <summary>
    /// Allows or disallows IP fragmentation of outgoing datagrams.
    /// </summary>
    /// <param name="enable">True to enable IP fragmentation, false otherwise.</param>
    /// <returns>The UDP client builder.</returns>
    UdpClientBuilder WithDontFragment(bool enable = true);

    /// <summary>
    /// Allows or disallows a UDP client to send or receive broadcast packets.
    /// </summary>
    /// <param name="enable">True to allow broadcast packets, false otherwise.</param>
    /// <returns>The UDP client builder.</returns>
    UdpClientBuilder WithBroadcast(bool enable = true);

    /// <summary>
    /// Allows or disallows exclusive use of the UDP client.
    /// </summary>
    /// <param name="enable">True to enable exclusive use, false otherwise.</param>
    /// <returns>The UDP client builder.</returns>
    UdpClientBuilder WithExclusiveAddressUse(bool enable = true);

    /// <summary>
    /// Determines whether multicast packets sent by the UDP client are delivered to all instances that are listening on the same port.
    /// </summary>
    /// <param name="enable">True to enable multicast packet loopback, false otherwise.</param>
    /// <returns>The UDP client builder.</returns>
    UdpClientBuilder WithMulticastLoopback(bool enable = true);

    /// <summary>
    /// Adds a UDP client to a multicast group.
    /// </summary>
    /// <param name="multicastAddr">The IP address of the multicast group.</param>
    /// <returns>The UDP client builder.</returns>
    UdpClientBuilder JoinMulticastGroup(IPAddress multicastAddr);

    /// <summary>
    /// Adds a UDP client to a multicast group.
    /// </summary>
    /// <param name="ifindex">The local interface address, or 0 if any interface is acceptable.</param>
    /// <param name="multicastAddr">The IP address of the multicast group.</param>
    /// <returns>The UDP client builder.</returns>
    UdpClientBuilder JoinMulticastGroup(int ifindex, IPAddress multicastAddr);

    /// <summary>
    /// Adds a UDP client to a multicast group.
    /// </summary>
    /// <param name="multicastAddr">The IP address of the multicast group.</param>
    /// <param name="timeToLive">The IP time-to-live (TTL) value for a socket.</param>
    /// <returns>The UDP client builder.</returns>
    UdpClientBuilder JoinMulticastGroup(IPAddress multicastAddr, int timeToLive);

    /// <summary>
    /// Adds a UDP client to a multicast group.
    /// </summary>
    /// <param name="multicastAddr">The IP address of the multicast group.</param>
    /// <param name="localAddress">The IP address of a local interface.</param>
    /// <returns>The UDP client builder.</returns>
    UdpClientBuilder JoinMulticastGroup(IPAddress multicastAddr, IPAddress localAddress);
}
