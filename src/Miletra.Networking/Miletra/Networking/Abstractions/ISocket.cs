using System.Net;
using System.Net.Sockets;

namespace Miletra.Networking.Abstractions;

/// <summary>
/// A socket as this library hands it out (implemented by SocketAdapter over System.Net.Sockets.Socket).
/// </summary>
public interface ISocket : IDisposable
{
    int Available { get; }
    bool Connected { get; }
    bool IsBound { get; }
    EndPoint? LocalEndPoint { get; }
    EndPoint? RemoteEndPoint { get; }
    AddressFamily AddressFamily { get; }
    SocketType SocketType { get; }
    ProtocolType ProtocolType { get; }

    ValueTask ConnectAsync(EndPoint remoteEP, CancellationToken cancellationToken);
    ValueTask ConnectAsync(IPAddress address, ushort port, CancellationToken cancellationToken);
    ValueTask ConnectAsync(string host, ushort port, CancellationToken cancellationToken);
    ValueTask ConnectAsync(IPAddress[] addresses, ushort port, CancellationToken cancellationToken);
    ValueTask DisconnectAsync(bool reuseSocket, CancellationToken cancellationToken = default);
    void Listen();
    void Listen(int backlog);
    ValueTask<ISocket> AcceptAsync(CancellationToken cancellationToken);
    ValueTask<ISocket> AcceptAsync(Socket acceptSocket, CancellationToken cancellationToken);

    ValueTask<int> SendAsync(ReadOnlyMemory<byte> buffer, SocketFlags socketFlags, CancellationToken cancellationToken = default);
    ValueTask<int> SendAsync(ReadOnlyMemory<byte> buffer, CancellationToken cancellationToken = default);
    ValueTask<int> SendToAsync(ReadOnlyMemory<byte> buffer, SocketFlags socketFlags, EndPoint remoteEP, CancellationToken cancellationToken = default);
    ValueTask<int> SendToAsync(ReadOnlyMemory<byte> buffer, EndPoint remoteEP, CancellationToken cancellationToken = default);
    ValueTask<int> SendToAsync(ReadOnlyMemory<byte> buffer, SocketFlags socketFlags, SocketAddress socketAddress, CancellationToken cancellationToken = default);

    ValueTask<int> ReceiveAsync(Memory<byte> buffer, SocketFlags socketFlags, CancellationToken cancellationToken = default);
    ValueTask<int> ReceiveAsync(Memory<byte> buffer, CancellationToken cancellationToken = default);
    ValueTask<SocketReceiveFromResult> ReceiveFromAsync(Memory<byte> buffer, SocketFlags socketFlags, EndPoint remoteEP, CancellationToken cancellationToken = default);
    ValueTask<SocketReceiveFromResult> ReceiveFromAsync(Memory<byte> buffer, EndPoint remoteEP, CancellationToken cancellationToken = default);
    ValueTask<int> ReceiveFromAsync(Memory<byte> buffer, SocketFlags socketFlags, SocketAddress socketAddress, CancellationToken cancellationToken = default);
    ValueTask<SocketReceiveMessageFromResult> ReceiveMessageFromAsync(Memory<byte> buffer, EndPoint remoteEP, CancellationToken cancellationToken = default);
    ValueTask<SocketReceiveMessageFromResult> ReceiveMessageFromAsync(Memory<byte> buffer, SocketFlags socketFlags, EndPoint remoteEP, CancellationToken cancellationToken = default);

    bool Poll(int microSeconds, SelectMode mode);
    bool Poll(TimeSpan timeout, SelectMode mode);
    void Shutdown(SocketShutdown how);
    Socket GetUnderlyingSocket();
}
