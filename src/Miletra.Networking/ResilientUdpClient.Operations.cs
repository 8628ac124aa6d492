using System.Net;
using System.Net.Sockets;

/// <summary>
/// The send, receive and request members of ResilientUdpClient: each runs through its pipeline when that
/// pipeline has policies, else straight on the wrapped client.
/// </summary>
internal sealed partial class ResilientUdpClient
{
    public ValueTask<int> SendAsync(ReadOnlyMemory<byte> datagram, CancellationToken cancellationToken = default)
        => sendPipeline.HasPolicies()
            ? sendPipeline.ExecuteAsync(t => implementation.SendAsync(datagram, t), cancellationToken)
            : implementation.SendAsync(datagram, cancellationToken);

    public ValueTask<int> SendAsync(ReadOnlyMemory<byte> datagram, IPEndPoint endPoint, CancellationToken cancellationToken = default)
        => sendPipeline.HasPolicies()
            ? sendPipeline.ExecuteAsync(t => implementation.SendAsync(datagram, endPoint, t), cancellationToken)
            : implementation.SendAsync(datagram, endPoint, cancellationToken);

    public ValueTask<int> SendAsync(ReadOnlyMemory<byte> datagram, string hostname, ushort port, CancellationToken cancellationToken = default)
        => sendPipeline.HasPolicies()
            ? sendPipeline.ExecuteAsync(t => implementation.SendAsync(datagram, hostname, port, t), cancellationToken)
            : implementation.SendAsync(datagram, hostname, port, cancellationToken);

    public ValueTask<UdpReceiveResult> ReceiveAsync(CancellationToken cancellationToken)
        => readPipeline.HasPolicies()
            ? readPipeline.ExecuteAsync(ReceiveDirectAsync, cancellationToken)
            : ReceiveDirectAsync(cancellationToken);

    public ValueTask<UdpReceiveResult> RequestAsync(ReadOnlyMemory<byte> datagram, CancellationToken cancellationToken = default)
        => requestPipeline.HasPolicies()
            ? requestPipeline.ExecuteAsync(t => SendThenReceiveDirectAsync(datagram, t), cancellationToken)
            : SendThenReceiveDirectAsync(datagram, cancellationToken);

    public ValueTask<UdpReceiveResult> RequestAsync(ReadOnlyMemory<byte> datagram, IPEndPoint endPoint, CancellationToken cancellationToken = default)
        => requestPipeline.HasPolicies()
            ? requestPipeline.ExecuteAsync(t => SendThenReceiveDirectAsync(datagram, endPoint, t), cancellationToken)
            : SendThenReceiveDirectAsync(datagram, endPoint, cancellationToken);

    public ValueTask<UdpReceiveResult> RequestAsync(ReadOnlyMemory<byte> datagram, string hostname, ushort port, CancellationToken cancellationToken = default)
        => requestPipeline.HasPolicies()
            ? requestPipeline.ExecuteAsync(t => SendThenReceiveDirectAsync(datagram, hostname, port, t), cancellationToken)
            : SendThenReceiveDirectAsync(datagram, hostname, port, cancellationToken);
}
