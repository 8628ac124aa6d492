using System.Net.Sockets;
using Miletra.Protocols.OT.Common.Model;
using Miletra.Protocols.OT.Common.NetworkProtocols.Tcp;
using Microsoft.Extensions.Logging;

namespace Miletra.Protocols.OT.Common.NetworkProtocols;

/// <summary>TCP request/response client on 197's <see cref="ITcpClient"/>: one write, one read of the reply, each bounded by the timeout.</summary>
internal sealed class OtNetworkProtocolClient(TcpClient tcpClient, ITcpClient client, TimeSpan timeout) : IOtNetworkProtocolClient
{
    private readonly byte[] _buffer = new byte[64 * 1024];

    public async Task<Result<Response>> Request(ReadOnlyMemory<byte> request, CancellationToken cancellationToken)
    {
        using var timeoutSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        timeoutSource.CancelAfter(timeout);
        try
        {
            var stream = client.GetStream();
            await stream.WriteAsync(request, timeoutSource.Token);
            int read = await stream.ReadAsync(_buffer, timeoutSource.Token);
            if (read == 0)
                return Result.Fail<Response>("Connection closed by the remote host");
            return Result.Ok(new Response(_buffer.AsSpan(0, read).ToArray()));
        }
        catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
        {
            return Result.Fail<Response>($"No reply within {timeout}");
        }
        catch (Exception ex) when (ex is IOException or SocketException or ObjectDisposedException)
        {
            return Result.Fail<Response>(new ExceptionalError("Request failed", ex));
        }
    }

    public void Dispose() => tcpClient.Dispose();
}

/// <summary>Scoped holder of the current client; each connect makes a new TCP connection (with the retries of the
/// connection info) and closes the one before.</summary>
internal sealed class OtNetworkProtocolClientFactory(ILogger<OtNetworkProtocolClientFactory> logger) : IOtNetworkProtocolClientFactory
{
    private IOtNetworkProtocolClient? _current;

    public IOtNetworkProtocolClient GetCurrentClient() =>
        _current ?? throw new InvalidOperationException("No connection has been made in this scope");

    public async Task<Result<IOtNetworkProtocolClient>> ConnectAsync(ConnectionInfo connectionInfo, CancellationToken cancellationToken)
    {
        _current?.Dispose();
        _current = null;
        var errors = new List<IError>();
        for (int attempt = 0; attempt <= connectionInfo.Retry; attempt++)
        {
            if (attempt > 0)
                await Task.Delay(connectionInfo.Delay, cancellationToken);
            var tcpClient = new TcpClient(connectionInfo.IpAddress.AddressFamily);
            using var timeoutSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            timeoutSource.CancelAfter(connectionInfo.Timeout);
            try
            {
                var wrapper = new TcpClientWrapper(tcpClient);
                await wrapper.ConnectAsync(connectionInfo.IpAddress, connectionInfo.Port, connectionInfo.LocalIpAddress, timeoutSource.Token);
                _current = new OtNetworkProtocolClient(tcpClient, wrapper, connectionInfo.Timeout);
                return Result.Ok(_current);
            }
            catch (Exception ex) when (ex is SocketException || (ex is OperationCanceledException && !cancellationToken.IsCancellationRequested))
            {
                tcpClient.Dispose();
                logger.LogDebug(ex, "Connect to {Address}:{Port} failed (attempt {Attempt})", connectionInfo.IpAddress, connectionInfo.Port, attempt + 1);
                errors.Add(new ExceptionalError($"Connect to {connectionInfo.IpAddress}:{connectionInfo.Port} failed", ex));
            }
        }

        return Result.Fail<IOtNetworkProtocolClient>(errors);
    }

    public void Dispose()
    {
        _current?.Dispose();
        _current = null;
    }
}
