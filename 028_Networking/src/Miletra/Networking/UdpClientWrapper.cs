/*
 * Adapts a UdpClient to IUdpClient, passing each connect, send and receive call straight through.
 * The underlying ValueTask results are handed back unchanged.
 */
using System.Net;
using System.Net.Sockets;
using Miletra.Networking.Abstractions;

namespace Miletra.Networking;

internal sealed class UdpClientWrapper : IUdpClient
{
    private readonly UdpClient _udpClient;
    public UdpClientWrapper(UdpClient udpClient)
    {
        _udpClient = udpClient ?? throw new ArgumentNullException(nameof(udpClient));
    }
    /// <summary>
    /// A new SocketWrapper is created on every read.
    /// </summary>
    public ISocket Client => new SocketWrapper(_udpClient.Client);
    public int Available => _udpClient.Available;
    public bool ExclusiveAddressUse => _udpClient.ExclusiveAddressUse;
    /// <summary>
    /// Connecting fixes a default remote host, which the SendAsync overload without an address then
    /// uses.
    /// </summary>
    public void Connect(IPEndPoint endPoint) => _udpClient.Connect(endPoint);
    public void Connect(IPAddress addr, ushort port) => _udpClient.Connect(addr, port);
    public void Connect(string hostname, ushort port) => _udpClient.Connect(hostname, port);
    public ValueTask<int> SendAsync(ReadOnlyMemory<byte> datagram, CancellationToken cancellationToken = default) 
        => _udpClient.SendAsync(datagram, cancellationToken);
    public ValueTask<int> SendAsync(ReadOnlyMemory<byte> datagram, IPEndPoint endPoint, CancellationToken cancellationToken = default) 
        => _udpClient.SendAsync(datagram, endPoint, cancellationToken);
    public ValueTask<int> SendAsync(ReadOnlyMemory<byte> datagram, string hostname, ushort port, CancellationToken cancellationToken = default) 
        => _udpClient.SendAsync(datagram, hostname, port, cancellationToken);
    /// <summary>
    /// The token cancels the wait for a datagram. The result carries the sender's endpoint together
    /// with the bytes.
    /// </summary>
    public ValueTask<UdpReceiveResult> ReceiveAsync(CancellationToken cancellationToken) => _udpClient.ReceiveAsync(cancellationToken);
    
    /// <summary>
    /// Disposing closes the wrapped UdpClient; the wrapper holds no other resources.
    /// </summary>
    public void Dispose()
    {
        _udpClient.Dispose();
    }

    public UdpClient GetUnderlyingUdpClient() => _udpClient;
}
