/*
 * Passes ITcpClient calls through to a wrapped TcpClient. It binds a local address before
 * connecting when one is given, and returns one shared stream for every GetStream call.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Sockets;

namespace Miletra.Protocols.OT.Common.NetworkProtocols.Tcp;

[ExcludeFromCodeCoverage(Justification = "Wrapper around TcpClient.")]
public sealed class TcpClientWrapper(TcpClient tcpClient) : ITcpClient
{
    private readonly TcpClient _tcpClient = tcpClient;
    private NetworkStream? _cachedStream;

    public ValueTask ConnectAsync(IPAddress targetIpAddress,
        int port,
        IPAddress? localIpAddress,
        CancellationToken cancellationToken)
    {
        if (localIpAddress is not null)
        {
            // Port 0 lets the system pick a free local port. The bind has to come before the
            // connect.
            _tcpClient.Client.Bind(new IPEndPoint(localIpAddress, 0));
        }

        return _tcpClient.ConnectAsync(targetIpAddress, port, cancellationToken);
    }

    public NetworkStream GetStream()
    {
        // Only the first call asks the TcpClient for a stream; later calls reuse it.
        _cachedStream ??= _tcpClient.GetStream();

        return _cachedStream;
    }
}
