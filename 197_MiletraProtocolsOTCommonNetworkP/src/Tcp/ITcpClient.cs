/*
 * Abstracts connecting a TCP client, optionally from a chosen local address, and getting its
 * network stream.
 */
using System.Net;
using System.Net.Sockets;

namespace Miletra.Protocols.OT.Common.NetworkProtocols.Tcp;

public interface ITcpClient
{
    ValueTask ConnectAsync(IPAddress targetIpAddress, int port, IPAddress? localIpAddress,
        CancellationToken cancellationToken);

    NetworkStream GetStream();
}
