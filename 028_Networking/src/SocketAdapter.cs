/*
 * Adapts a System.Net.Sockets.Socket to the ISocket abstraction by forwarding each property and
 * call straight to one wrapped socket, with no added state, buffering or retries. The adapter owns
 * that socket: disposing the adapter disposes it. Accepting a connection wraps the accepted socket
 * in a new adapter, so callers of AcceptAsync only ever handle ISocket values, and each returned
 * adapter owns its own connection.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Networking.Abstractions;

internal sealed class SocketAdapter : ISocket, IDisposable
{
    private readonly System.Net.Sockets.Socket socket;

    public SocketAdapter(System.Net.Sockets.Socket socket)
    {
        // Rejecting null here lets every other member use the field without a check; the instance
        // passed in is the one later disposed, so callers should not keep using it after disposing
        // the adapter.
        this.socket = socket ?? throw new ArgumentNullException(nameof(socket));
    }

    // Property implementations
    public int Available => socket.Available;
    public bool Connected => socket.Connected;
    public bool IsBound => socket.IsBound;
    public EndPoint? LocalEndPoint => socket.LocalEndPoint;
    public EndPoint? RemoteEndPoint => socket.RemoteEndPoint;
    public AddressFamily AddressFamily => socket.AddressFamily;
    public SocketType SocketType => socket.SocketType;
    public ProtocolType ProtocolType => socket.ProtocolType;

    // Connection methods
    public ValueTask ConnectAsync(EndPoint remoteEP, CancellationToken cancellationToken)
        => socket.ConnectAsync(remoteEP, cancellationToken);

    /// <summary>
    /// The port is a ushort and widens to int for the socket call, so any value from 0 to 65535 is
    /// accepted and a port outside that range cannot be passed through this interface.
    /// </summary>
    public ValueTask ConnectAsync(IPAddress address, ushort port, CancellationToken cancellationToken)
        => socket.ConnectAsync(address, port, cancellationToken);

    public ValueTask ConnectAsync(string host, ushort port, CancellationToken cancellationToken)
        => socket.ConnectAsync(host, port, cancellationToken);

    public ValueTask ConnectAsync(IPAddress[] addresses, ushort port, CancellationToken cancellationToken)
        => socket.ConnectAsync(addresses, port, cancellationToken);

    /// <summary>
    /// With reuseSocket true the socket may be reconnected after this completes; with false it
    /// cannot be reused.
    /// </summary>
    public ValueTask DisconnectAsync(bool reuseSocket, CancellationToken cancellationToken = default)
        => socket.DisconnectAsync(reuseSocket, cancellationToken);

    public void Listen()
        => socket.Listen();

    public void Listen(int backlog)
        => socket.Listen(backlog);

    /// <summary>
    /// The listening socket stays with this adapter; only the newly accepted connection is wrapped,
    /// and disposing the returned ISocket closes that connection.
    /// </summary>
    public async ValueTask<ISocket> AcceptAsync(CancellationToken cancellationToken)
    {
        var acceptSocket = await socket.AcceptAsync(cancellationToken);
        return new SocketAdapter(acceptSocket);
    }

    /// <summary>
    /// The supplied acceptSocket receives the incoming connection, and the result is wrapped in a
    /// new adapter that takes ownership of it, so it should be disposed through the returned
    /// ISocket rather than directly.
    /// </summary>
    public async ValueTask<ISocket> AcceptAsync(System.Net.Sockets.Socket acceptSocket, CancellationToken cancellationToken)
    {
        var accepted = await socket.AcceptAsync(acceptSocket, cancellationToken);
        return new SocketAdapter(accepted);
    }

    // Send methods
    public ValueTask<int> SendAsync(ReadOnlyMemory<byte> buffer, SocketFlags socketFlags, CancellationToken cancellationToken = default)
        => socket.SendAsync(buffer, socketFlags, cancellationToken);

    public ValueTask<int> SendAsync(ReadOnlyMemory<byte> buffer, CancellationToken cancellationToken = default)
        => socket.SendAsync(buffer, cancellationToken);

    public ValueTask<int> SendToAsync(ReadOnlyMemory<byte> buffer, SocketFlags socketFlags, EndPoint remoteEP, CancellationToken cancellationToken = default)
        => socket.SendToAsync(buffer, socketFlags, remoteEP, cancellationToken);

    public ValueTask<int> SendToAsync(ReadOnlyMemory<byte> buffer, EndPoint remoteEP, CancellationToken cancellationToken = default)
        => socket.SendToAsync(buffer, remoteEP, cancellationToken);

    public ValueTask<int> SendToAsync(ReadOnlyMemory<byte> buffer, SocketFlags socketFlags, SocketAddress socketAddress, CancellationToken cancellationToken = default)
        => socket.SendToAsync(buffer, socketFlags, socketAddress, cancellationToken);

    // Receive methods
    public ValueTask<int> ReceiveAsync(Memory<byte> buffer, SocketFlags socketFlags, CancellationToken cancellationToken = default)
        => socket.ReceiveAsync(buffer, socketFlags, cancellationToken);

    /// <summary>
    /// For a connected stream socket a result of 0 means the remote side closed its end of the
    /// connection.
    /// </summary>
    public ValueTask<int> ReceiveAsync(Memory<byte> buffer, CancellationToken cancellationToken = default)
        => socket.ReceiveAsync(buffer, cancellationToken);

    public ValueTask<SocketReceiveFromResult> ReceiveFromAsync(Memory<byte> buffer, SocketFlags socketFlags, EndPoint remoteEP, CancellationToken cancellationToken = default)
        => socket.ReceiveFromAsync(buffer, socketFlags, remoteEP, cancellationToken);

    public ValueTask<SocketReceiveFromResult> ReceiveFromAsync(Memory<byte> buffer, EndPoint remoteEP, CancellationToken cancellationToken = default)
        => socket.ReceiveFromAsync(buffer, remoteEP, cancellationToken);

    /// <summary>
    /// Unlike the EndPoint overloads, this one returns only the byte count and writes the sender's
    /// address into the given socketAddress.
    /// </summary>
    public ValueTask<int> ReceiveFromAsync(Memory<byte> buffer, SocketFlags socketFlags, SocketAddress socketAddress, CancellationToken cancellationToken = default)
        => socket.ReceiveFromAsync(buffer, socketFlags, socketAddress, cancellationToken);

    // Message receive methods
    public ValueTask<SocketReceiveMessageFromResult> ReceiveMessageFromAsync(Memory<byte> buffer, EndPoint remoteEP, CancellationToken cancellationToken = default)
        => socket.ReceiveMessageFromAsync(buffer, remoteEP, cancellationToken);

    public ValueTask<SocketReceiveMessageFromResult> ReceiveMessageFromAsync(Memory<byte> buffer, SocketFlags socketFlags, EndPoint remoteEP, CancellationToken cancellationToken = default)
        => socket.ReceiveMessageFromAsync(buffer, socketFlags, remoteEP, cancellationToken);

    // Socket management methods
    public bool Poll(int microSeconds, SelectMode mode)
        => socket.Poll(microSeconds, mode);

    /// <summary>
    /// Same check as the microsecond overload, with the timeout given as a TimeSpan instead of a
    /// count of microseconds.
    /// </summary>
    public bool Poll(TimeSpan timeout, SelectMode mode)
        => socket.Poll(timeout, mode);

    public void Shutdown(SocketShutdown how)
        => socket.Shutdown(how);

    /// <summary>
    /// Disposing the adapter also disposes the wrapped socket, so the socket returned by
    /// GetUnderlyingSocket is unusable afterwards.
    /// </summary>
    public void Dispose()
        => socket?.Dispose();

    // Access to underlying socket if needed
    public System.Net.Sockets.Socket GetUnderlyingSocket() => socket;
}
