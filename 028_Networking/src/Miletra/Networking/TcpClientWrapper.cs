/*
 * Adapts a TcpClient to ITcpClient by forwarding each member straight to it.
 * GetUnderlyingTcpClient exposes the wrapped client for calls the interface lacks.
 */
using System.Net;
using System.Net.Sockets;
using Miletra.Networking.Abstractions;

namespace Miletra.Networking;

internal sealed class TcpClientWrapper : ITcpClient
{
    private readonly TcpClient _tcpClient;
    public TcpClientWrapper(TcpClient tcpClient)
    {
        // A null client fails here instead of on first use.
        _tcpClient = tcpClient ?? throw new ArgumentNullException(nameof(tcpClient));
    }
    /// <summary>
    /// Every read wraps the client's socket in a new SocketWrapper, so two reads give two different
    /// objects around the same socket.
    /// </summary>
    public ISocket Client => new SocketWrapper(_tcpClient.Client);
    
    public ValueTask ConnectAsync(IPEndPoint remoteEP, CancellationToken cancellationToken)
    {
        return _tcpClient.ConnectAsync(remoteEP, cancellationToken);
    }

    public ValueTask ConnectAsync(IPAddress address, ushort port, CancellationToken cancellationToken)
    {
        return _tcpClient.ConnectAsync(address, port, cancellationToken);
    }

    public ValueTask ConnectAsync(string host, ushort port, CancellationToken cancellationToken)
    {
        return _tcpClient.ConnectAsync(host, port, cancellationToken);
    }

    public ValueTask ConnectAsync(IPAddress[] addresses, ushort port, CancellationToken cancellationToken)
    {
        return _tcpClient.ConnectAsync(addresses, port, cancellationToken);
    }

    public NetworkStream GetStream()
    {
        return _tcpClient.GetStream();
    }

    /// <summary>
    /// The wrapper owns the client, so disposing the wrapper disposes the underlying TcpClient and
    /// its socket.
    /// </summary>
    public void Dispose()
    {
        _tcpClient.Dispose();
    }

    public TcpClient GetUnderlyingTcpClient() => _tcpClient;
    public bool Connected => _tcpClient.Connected;
    public int Available => _tcpClient.Available;
    public bool ExclusiveAddressUse => _tcpClient.ExclusiveAddressUse;
}
