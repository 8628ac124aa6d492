using System.Net;
using System.Net.Sockets;
using Miletra.Networking.Abstractions;

/// <summary>
/// ITcpClient over System.Net.Sockets.TcpClient. ResetSocket replaces the client by a fresh one configured
/// with the builder's settings (<paramref name="configure"/>), so a connect retry starts on an unused socket.
/// </summary>
internal sealed class TcpClientAdapter(TcpClient tcpClient, Action<TcpClient>? configure = null) : ITcpClient
{
    private TcpClient _tcpClient = tcpClient ?? throw new ArgumentNullException(nameof(tcpClient));

    public ISocket Client => new SocketAdapter(_tcpClient.Client);
    public bool Connected => _tcpClient.Connected;
    public int Available => _tcpClient.Available;
    public bool ExclusiveAddressUse => _tcpClient.ExclusiveAddressUse;

    public void ResetSocket()
    {
        TcpClient old = _tcpClient;
        var fresh = new TcpClient(old.Client.AddressFamily);
        configure?.Invoke(fresh);
        _tcpClient = fresh;
        old.Dispose();
    }

    public ValueTask ConnectAsync(IPEndPoint remoteEndPoint, CancellationToken cancellationToken) => _tcpClient.ConnectAsync(remoteEndPoint, cancellationToken);
    public ValueTask ConnectAsync(IPAddress address, ushort port, CancellationToken cancellationToken) => _tcpClient.ConnectAsync(address, port, cancellationToken);
    public ValueTask ConnectAsync(string host, ushort port, CancellationToken cancellationToken) => _tcpClient.ConnectAsync(host, port, cancellationToken);
    public ValueTask ConnectAsync(IPAddress[] addresses, ushort port, CancellationToken cancellationToken) => _tcpClient.ConnectAsync(addresses, port, cancellationToken);

    public ValueTask<int> SendAsync(ReadOnlyMemory<byte> buffer, CancellationToken cancellationToken)
        => _tcpClient.Client.SendAsync(buffer, SocketFlags.None, cancellationToken);

    public ValueTask<int> ReceiveAsync(Memory<byte> buffer, CancellationToken cancellationToken)
        => _tcpClient.Client.ReceiveAsync(buffer, SocketFlags.None, cancellationToken);

    /// <summary>
    /// Reads until the validation accepts the bytes read so far; throws InvalidDataException when the peer
    /// closes or the buffer fills first.
    /// </summary>
    public async ValueTask<int> ReceiveAsync(Memory<byte> buffer, Func<Memory<byte>, int, bool> validation, CancellationToken cancellationToken)
    {
        int total = 0;
        while (total < buffer.Length)
        {
            int read = await _tcpClient.Client.ReceiveAsync(buffer[total..], SocketFlags.None, cancellationToken);
            if (read == 0)
                break;
            total += read;
            if (validation(buffer, total))
                return total;
        }

        throw new InvalidDataException($"The response ({total} bytes) did not pass validation.");
    }

    public async ValueTask<int> SendReceiveAsync(ReadOnlyMemory<byte> requestBuffer, Memory<byte> responseBuffer, CancellationToken cancellationToken)
    {
        await SendAsync(requestBuffer, cancellationToken);
        return await ReceiveAsync(responseBuffer, cancellationToken);
    }

    public async ValueTask<int> SendReceiveAsync(ReadOnlyMemory<byte> requestBuffer, Memory<byte> responseBuffer, Func<Memory<byte>, int, bool> validation, CancellationToken cancellationToken)
    {
        await SendAsync(requestBuffer, cancellationToken);
        return await ReceiveAsync(responseBuffer, validation, cancellationToken);
    }

    public NetworkStream GetStream() => _tcpClient.GetStream();
    public TcpClient GetUnderlyingTcpClient() => _tcpClient;
    public void Dispose() => _tcpClient.Dispose();
}
