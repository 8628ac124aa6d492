using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Networking.Abstractions;

/// <summary>
/// Provides a wrapper around the UdpClient class for UDP network communication.
/// </summary>
internal sealed class UdpClientAdapter : IUdpClient
{
    /// <summary>
    /// This adapter owns the wrapped client: Dispose closes it, and every member forwards to this
    /// one instance, so no other code should dispose it while the adapter is in use.
    /// </summary>
    private readonly System.Net.Sockets.UdpClient udpClient;

    /// <summary>
    /// Initializes a new instance of the <see cref="UdpClientAdapter"/> class.
    /// </summary>
    /// <param name="udpClient">The underlying UdpClient instance.</param>
    public UdpClientAdapter(System.Net.Sockets.UdpClient udpClient) => this.udpClient = udpClient ?? throw new ArgumentNullException(nameof(udpClient));

    /// <summary>
    /// Gets the underlying UDP socket.
    /// </summary>
    public ISocket Client => new SocketAdapter(this.udpClient.Client);

    /// <summary>
    /// Gets the number of bytes of data received from the network and available to be read.
    /// </summary>
    public int Available => this.udpClient.Available;

    /// <summary>
    /// Gets a value that specifies whether the UdpClient allows only one client to use a port.
    /// </summary>
    public bool ExclusiveAddressUse => this.udpClient.ExclusiveAddressUse;

    /// <summary>
    /// Establishes a default remote host.
    /// </summary>
    /// <param name="remoteEp">An IPEndPoint that represents the host to which you intend to send data.</param>
    public void Connect(IPEndPoint remoteEp) => this.udpClient.Connect(remoteEp);

    /// <summary>
    /// Establishes a default remote host.
    /// </summary>
    /// <param name="remoteAddr">The IP address of the remote host to which you intend to send data.</param>
    /// <param name="port">The port number to which you intend to send data.</param>
    public void Connect(IPAddress remoteAddr, ushort port) => this.udpClient.Connect(remoteAddr, port);

    /// <summary>
    /// Establishes a default remote host.
    /// </summary>
    /// <param name="hostname">The DNS name of the remote host to which you intend to send data.</param>
    /// <param name="port">The port number to which you intend to send data.</param>
    public void Connect(string hostname, ushort port) => this.udpClient.Connect(hostname, port);

    /// <summary>
    /// Sends a datagram to a remote host.
    /// </summary>
    /// <param name="data">The memory region containing the datagram.</param>
    /// <param name="cancellationToken">The token used to propagate notification that operation should be canceled.</param>
    /// <returns>A task that represents the asynchronous send operation.</returns>
    public ValueTask<int> SendAsync(ReadOnlyMemory<byte> data, CancellationToken cancellationToken = default) =>
        this.udpClient.SendAsync(data, cancellationToken);

    /// <summary>
    /// Sends a datagram to a remote host.
    /// </summary>
    /// <param name="data">The memory region containing the datagram.</param>
    /// <param name="remoteEp">An IPEndPoint that represents the host to which you intend to send data.</param>
    /// <param name="cancellationToken">The token used to propagate notification that operation should be canceled.</param>
    /// <returns>A task that represents the asynchronous send operation.</returns>
    public ValueTask<int> SendAsync(
        ReadOnlyMemory<byte> data,
        IPEndPoint remoteEp,
        CancellationToken cancellationToken = default) =>
        this.udpClient.SendAsync(data, remoteEp, cancellationToken);

    /// <summary>
    /// Sends a datagram to a remote host.
    /// </summary>
    /// <param name="data">The memory region containing the datagram.</param>
    /// <param name="hostname">The DNS name of the remote host to which you intend to send data.</param>
    /// <param name="port">The port number to which you intend to send data.</param>
    /// <param name="cancellationToken">The token used to propagate notification that operation should be canceled.</param>
    /// <returns>A task that represents the asynchronous send operation.</returns>
    public ValueTask<int> SendAsync(
        ReadOnlyMemory<byte> data,
        string hostname,
        ushort port,
        CancellationToken cancellationToken = default) =>
        this.udpClient.SendAsync(data, hostname, port, cancellationToken);

    /// <summary>
    /// Receives a datagram from the UdpClient.
    /// </summary>
    /// <param name="cancellationToken">The token used to propagate notification that operation should be canceled.</param>
    /// <returns>A task that represents the asynchronous receive operation.</returns>
    public ValueTask<UdpReceiveResult> ReceiveAsync(CancellationToken cancellationToken) =>
        this.udpClient.ReceiveAsync(cancellationToken);

    /// <summary>
    /// Requests a datagram response from a remote host.
    /// </summary>
    /// <param name="data">The memory region containing the datagram.</param>
    /// <param name="cancellationToken">The token used to propagate notification that operation should be canceled.</param>
    /// <returns>A task that represents the asynchronous request operation.</returns>
    public async ValueTask<UdpReceiveResult> RequestAsync(ReadOnlyMemory<byte> data,
        CancellationToken cancellationToken = default)
    {
        // The reply is not matched to the request: ReceiveAsync returns the next datagram from any
        // sender, so a late reply to an earlier request, or traffic from another host, can be
        // returned here. Callers that care must check RemoteEndPoint and the payload in the
        // result.
        await this.udpClient.SendAsync(data, cancellationToken);
        // The same token covers both the send and the receive, so a timeout set by the caller
        // bounds the whole exchange. Without one, a lost datagram leaves this awaiting forever,
        // since UDP gives no delivery failure.
        return await this.udpClient.ReceiveAsync(cancellationToken);
    }

    /// <summary>
    /// Requests a datagram response from a remote host.
    /// </summary>
    /// <param name="data">The memory region containing the datagram.</param>
    /// <param name="remoteEp">An IPEndPoint that represents the host to which you intend to send data.</param>
    /// <param name="cancellationToken">The token used to propagate notification that operation should be canceled.</param>
    /// <returns>A task that represents the asynchronous request operation.</returns>
    public async ValueTask<UdpReceiveResult> RequestAsync(ReadOnlyMemory<byte> data,
        IPEndPoint remoteEp,
        CancellationToken cancellationToken = default)
    {
        // Sending to an explicit endpoint does not filter what is received next; the following
        // ReceiveAsync accepts a datagram from any address unless the client was connected. Check
        // RemoteEndPoint on the result before trusting it as this host's reply.
        await this.udpClient.SendAsync(data, remoteEp, cancellationToken);
        return await this.udpClient.ReceiveAsync(cancellationToken);
    }

    /// <summary>
    /// Requests a datagram response from a remote host.
    /// </summary>
    /// <param name="data">The memory region containing the datagram.</param>
    /// <param name="hostname">The DNS name of the remote host to which you intend to send data.</param>
    /// <param name="port">The port number to which you intend to send data.</param>
    /// <param name="cancellationToken">The token used to propagate notification that operation should be canceled.</param>
    /// <returns>A task that represents the asynchronous request operation.</returns>
    public async ValueTask<UdpReceiveResult> RequestAsync(
        ReadOnlyMemory<byte> data,
        string hostname,
        ushort port,
        CancellationToken cancellationToken = default)
    {
        // The hostname is resolved on each call, so the address replied from may differ from a
        // cached one when DNS returns several records. The receive that follows is not limited to
        // the resolved host.
        await this.udpClient.SendAsync(data, hostname, port, cancellationToken);
        return await this.udpClient.ReceiveAsync(cancellationToken);
    }

    /// <summary>
    /// Releases the resources used by the underlying UdpClient.
    /// </summary>
    public void Dispose() => this.udpClient.Dispose();

    /// <summary>
    /// Gets the underlying UDP client.
    /// </summary>
    /// <returns>The underlying <see cref="System.Net.Sockets.UdpClient"/> instance.</returns>
    public System.Net.Sockets.UdpClient GetUnderlyingUdpClient() => this.udpClient;
}
