using System.Net;
using System.Net.Sockets;

namespace Miletra.Networking.Abstractions;

/// <summary>
/// A UDP client as UdpClientBuilder builds it (UdpClientAdapter, wrapped by ResilientUdpClient when policies are set).
/// </summary>
public interface IUdpClient : IDisposable
{
    ISocket Client { get; }
    int Available { get; }
    bool ExclusiveAddressUse { get; }

    void Connect(IPEndPoint endPoint);
    void Connect(IPAddress address, ushort port);
    void Connect(string hostname, ushort port);

    ValueTask<int> SendAsync(ReadOnlyMemory<byte> datagram, CancellationToken cancellationToken = default);
    ValueTask<int> SendAsync(ReadOnlyMemory<byte> datagram, IPEndPoint endPoint, CancellationToken cancellationToken = default);
    ValueTask<int> SendAsync(ReadOnlyMemory<byte> datagram, string hostname, ushort port, CancellationToken cancellationToken = default);
    ValueTask<UdpReceiveResult> ReceiveAsync(CancellationToken cancellationToken);

    ValueTask<UdpReceiveResult> RequestAsync(ReadOnlyMemory<byte> datagram, CancellationToken cancellationToken = default);
    ValueTask<UdpReceiveResult> RequestAsync(ReadOnlyMemory<byte> datagram, IPEndPoint endPoint, CancellationToken cancellationToken = default);
    ValueTask<UdpReceiveResult> RequestAsync(ReadOnlyMemory<byte> datagram, string hostname, ushort port, CancellationToken cancellationToken = default);

    UdpClient GetUnderlyingUdpClient();
}
