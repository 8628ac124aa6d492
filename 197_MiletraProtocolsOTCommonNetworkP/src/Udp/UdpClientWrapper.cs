/*
 * Passes IUdpClient calls through to a wrapped UdpClient. Connect can bind a local address first,
 * then fixes the remote endpoint that SendAsync and ReceiveAsync use.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Sockets;

namespace Miletra.Protocols.OT.Common.NetworkProtocols.Udp;

[ExcludeFromCodeCoverage(Justification = "Wrapper around UdpClient.")]
public class UdpClientWrapper(UdpClient udpClient) : IUdpClient
{
    private readonly UdpClient _udpClient = udpClient;

    public void Connect(IPAddress targetIpAddress, int port, IPAddress? localIpAddress)
    {
        if (localIpAddress is not null)
        {
            // Port 0 lets the system choose the local port. The bind must happen before Connect,
            // which would otherwise bind on its own.
            _udpClient.Client.Bind(new IPEndPoint(localIpAddress, 0));
        }

        _udpClient.Connect(targetIpAddress, port);
    }

    public ValueTask<int> SendAsync(ReadOnlyMemory<byte> datagram, CancellationToken cancellationToken = default) =>
        _udpClient.SendAsync(datagram, cancellationToken);

    public ValueTask<UdpReceiveResult> ReceiveAsync(CancellationToken cancellationToken) =>
        _udpClient.ReceiveAsync(cancellationToken);
}
