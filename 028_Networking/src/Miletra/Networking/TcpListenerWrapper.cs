/*
 * Adapts a TcpListener to ITcpListener. Lifecycle calls are forwarded directly, and each accepted
 * socket or client is wrapped in SocketAdapter or TcpClientAdapter before it is returned.
 */
using System.Net;
using System.Net.Sockets;
using Miletra.Networking.Abstractions;

namespace Miletra.Networking;

internal sealed class TcpListenerWrapper : ITcpListener
{
    private readonly TcpListener _tcpListener;
    
    public TcpListenerWrapper(TcpListener tcpListener)
    {
        _tcpListener = tcpListener;
    }

    public bool ExclusiveAddressUse => _tcpListener.ExclusiveAddressUse;
    public EndPoint? LocalEndpoint => _tcpListener.LocalEndpoint;
    /// <summary>
    /// Each read creates a new SocketAdapter around the same listening socket.
    /// </summary>
    public ISocket Server => new SocketAdapter(_tcpListener.Server);

    /// <summary>
    /// As with a plain TcpListener, Start must have been called first, or the accept fails.
    /// </summary>
    public async ValueTask<ISocket> AcceptSocketAsync(CancellationToken cancellationToken)
    {
        return new SocketAdapter(await _tcpListener.AcceptSocketAsync(cancellationToken));
    }

    public async ValueTask<ITcpClient> AcceptTcpClientAsync(CancellationToken cancellationToken)
    {
        return new TcpClientAdapter(await _tcpListener.AcceptTcpClientAsync(cancellationToken));
    }

    /// <summary>
    /// Disposing stops the listener and releases its socket. Sockets and clients that were already
    /// accepted are separate objects and are not affected.
    /// </summary>
    public void Dispose()
    {
        _tcpListener.Dispose();
    }

    /// <summary>
    /// Pending also requires Start to have been called first.
    /// </summary>
    public bool Pending()
    {
        return _tcpListener.Pending();
    }

    public void Start()
    {
        _tcpListener.Start();
    }

    public void Start(int backlog)
    {
        _tcpListener.Start(backlog);
    }

    public void Stop()
    {
        _tcpListener.Stop();
    }

    public TcpListener GetUnderlyingTcpListener() => _tcpListener;
}
