using System.Net;
using System.Net.Sockets;

namespace Miletra.Networking.Abstractions;

/// <summary>
/// A TCP client as TcpClientBuilder builds it (TcpClientAdapter, wrapped by ResilientTcpClient when policies are set).
/// </summary>
public interface ITcpClient : IDisposable
{
    ISocket Client { get; }
    bool Connected { get; }
    int Available { get; }
    bool ExclusiveAddressUse { get; }

    /// <summary>Replaces the underlying socket by a fresh one with the same settings (used before a connect retry).</summary>
    void ResetSocket();

    ValueTask ConnectAsync(IPEndPoint remoteEndPoint, CancellationToken cancellationToken);
    ValueTask ConnectAsync(IPAddress address, ushort port, CancellationToken cancellationToken);
    ValueTask ConnectAsync(string host, ushort port, CancellationToken cancellationToken);
    ValueTask ConnectAsync(IPAddress[] addresses, ushort port, CancellationToken cancellationToken);

    ValueTask<int> SendAsync(ReadOnlyMemory<byte> buffer, CancellationToken cancellationToken);
    ValueTask<int> ReceiveAsync(Memory<byte> buffer, CancellationToken cancellationToken);

    /// <summary>Reads until <paramref name="validation"/>(buffer, bytes read so far) accepts the data.</summary>
    ValueTask<int> ReceiveAsync(Memory<byte> buffer, Func<Memory<byte>, int, bool> validation, CancellationToken cancellationToken);

    ValueTask<int> SendReceiveAsync(ReadOnlyMemory<byte> requestBuffer, Memory<byte> responseBuffer, CancellationToken cancellationToken);
    ValueTask<int> SendReceiveAsync(ReadOnlyMemory<byte> requestBuffer, Memory<byte> responseBuffer, Func<Memory<byte>, int, bool> validation, CancellationToken cancellationToken);

    NetworkStream GetStream();
    TcpClient GetUnderlyingTcpClient();
}
