using System;
using System.Net;

namespace Miletra.Networking.Abstractions;

/// <summary>
/// Interface for building a TCP client.
/// </summary>
public interface ITcpClientBuilder : IClientBuilder
{
    /// <summary>
    /// Builds the TCP client.
    /// </summary>
    /// <returns>The built TCP client.</returns>
    ITcpClient Build();

    /// <summary>
    /// Configures the socket of the TCP client.
    /// </summary>
    /// <param name="configureSocket">The action to configure the socket.</param>
    /// <returns>The TCP client builder.</returns>
    TcpClientBuilder WithSocket(Action<SocketBuilder> configureSocket);

    /// <summary>
    /// Sets the local IP address of the TCP client.
    /// </summary>
    /// <param name="localIp">The local IP address.</param>
    /// <returns>The TCP client builder.</returns>
    TcpClientBuilder WithLocalIP(IPAddress localIp);

    /// <summary>
    /// Sets the local IP address and port of the TCP client.
    /// </summary>
    /// <param name="localIp">The local IP address.</param>
    /// <param name="port">The local port.</param>
    /// <returns>The TCP client builder.</returns>
    TcpClientBuilder WithLocalIP(IPAddress localIp, ushort port);

    /// <summary>
    /// Sets the network namespace of the TCP client.
    /// </summary>
    /// <param name="networkNamespace">The network namespace.</param>
    /// <returns>The TCP client builder.</returns>
    TcpClientBuilder WithNetworkNamespace(string networkNamespace);

    /// <summary>
    /// Sets the receive buffer size of the TCP client.
    /// </summary>
    /// <param name="size">The receive buffer size.</param>
    /// <returns>The TCP client builder.</returns>
    TcpClientBuilder WithReceiveBufferSize(int size);

    /// <summary>
    /// Sets the send buffer size of the TCP client.
    /// </summary>
    /// <param name="size">The send buffer size.</param>
    /// <returns>The TCP client builder.</returns>
    TcpClientBuilder WithSendBufferSize(int size);

    /// <summary>
    /// Enables or disables the "no delay" option of the TCP client.
    /// Enabling that option disables Nagle's algorithm.
    /// </summary>
    /// <param name="noDelay"><c>true</c> to enable the option, <c>false</c> to disable it.</param>
    /// <returns>The TCP client builder.</returns>
    TcpClientBuilder WithNoDelay(bool noDelay = true);

    /// <summary>
    /// Enables or disables the "linger" option of the TCP client, as well as the linger time.
    /// Enabling that option causes a call to <see cref="ITcpClient.Close"/> to block until the pending data is sent
    /// or the specified time elapses.
    /// </summary>
    /// <param name="enable"><c>true</c> to enable the option, <c>false</c> to disable it.</param>
    /// <param name="seconds">The number of seconds to linger while closing a connection. Must be a non-negative number.</param>
    /// <returns>The TCP client builder.</returns>
    TcpClientBuilder WithLinger(bool enable, int seconds);
}
