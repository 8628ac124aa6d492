/*
 * Abstracts a UDP client tied to one remote endpoint, optionally bound to a local address, that
 * sends and receives datagrams.
 */
using System.Net;
using System.Net.Sockets;

namespace Miletra.Protocols.OT.Common.NetworkProtocols.Udp;

public interface IUdpClient
{
    void Connect(IPAddress targetIpAddress, int port, IPAddress? localIpAddress);
    ValueTask<int> SendAsync(ReadOnlyMemory<byte> datagram, CancellationToken cancellationToken = default);
    ValueTask<UdpReceiveResult> ReceiveAsync(CancellationToken cancellationToken);
}
