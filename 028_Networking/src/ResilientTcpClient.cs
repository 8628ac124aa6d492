/*
 * Wraps another TCP client so that connect, send, receive and request-response calls run through
 * policy chains taken from a pipeline collection, one chain for each kind of call. Each call first
 * checks whether its chain has policies and, if it has none, goes straight to the wrapped client.
 * Inside a chain, each connect attempt after the instance's first one resets the wrapped socket,
 * tracked by a shared flag. Stream, socket, status and disposal members pass straight through.
 */
using System.Net;
using System.Net.Sockets;
using Miletra.Networking.Abstractions;
using Miletra.Networking.Resilience;

internal sealed class ResilientTcpClient : ITcpClient, IDisposable
{
    /// <summary>
    /// The wrapped client, where every network operation ends up and which Dispose disposes.
    /// </summary>
    private readonly ITcpClient _client;
    private readonly PolicyChain _connectFunction;
    private readonly PolicyChain _sendReceiveFunction;
    private readonly PolicyChain _sendFunction;
    private readonly PolicyChain _receiveFunction;

    /// <summary>
    /// Stays 0 until the first connect attempt runs through a chain, then holds 1; nothing shown
    /// sets it back to 0.
    /// </summary>
    private int _socketReset;
    public ResilientTcpClient(ITcpClient client, ResiliencePipelineCollection resiliencePipelines)
    {
        _client = client;
        _connectFunction = resiliencePipelines.ConnectPipeline();
        _sendReceiveFunction = resiliencePipelines.RequestPipeline();
        _sendFunction = resiliencePipelines.SendPipeline();
        _receiveFunction = resiliencePipelines.ReadPipeline();
    }

    /// <summary>
    /// Exchange writes 1 and returns the old value, so attempts one, two and three give no reset,
    /// reset, reset; the atomic swap lets only one of two concurrent first attempts skip the reset.
    /// </summary>
    private void ResetSocketOnRetry()
    {
        if (Interlocked.Exchange(ref _socketReset, 1) == 1)
        {
            ResetSocket();
        }
    }

    public void ResetSocket() => _client.ResetSocket();

    public ValueTask ConnectAsync(IPEndPoint remoteEndPoint, CancellationToken cancellationToken) 
        => _connectFunction.HasPolicies() 
            ? _connectFunction.ExecuteAsync(t => {
                // Runs before each attempt, so any attempt after the first reaches the wrapped
                // client only after its ResetSocket has been called.
                ResetSocketOnRetry(); 
                return _client.ConnectAsync(remoteEndPoint, t);
            }, cancellationToken) 
            : _client.ConnectAsync(remoteEndPoint, cancellationToken);

    public ValueTask ConnectAsync(IPAddress address, ushort port, CancellationToken cancellationToken) 
        => _connectFunction.HasPolicies() 
            ? _connectFunction.ExecuteAsync(t => {
                ResetSocketOnRetry(); 
                return _client.ConnectAsync(address, port, t);
            }, cancellationToken)
            : _client.ConnectAsync(address, port, cancellationToken);

    public ValueTask ConnectAsync(string host, ushort port, CancellationToken cancellationToken) 
        => _connectFunction.HasPolicies() 
            ? _connectFunction.ExecuteAsync(t => {
                ResetSocketOnRetry(); 
                return _client.ConnectAsync(host, port, t);
            }, cancellationToken)
            : _client.ConnectAsync(host, port, cancellationToken);

    public ValueTask ConnectAsync(IPAddress[] addresses, ushort port, CancellationToken cancellationToken) 
        => _connectFunction.HasPolicies() 
            ? _connectFunction.ExecuteAsync(t => {
                ResetSocketOnRetry(); 
                return _client.ConnectAsync(addresses, port, t);
            }, cancellationToken)
            : _client.ConnectAsync(addresses, port, cancellationToken);

    /// <summary>
    /// With policies, each request attempt calls the public SendAsync and ReceiveAsync, so their
    /// own send and read chains nest inside this one; without policies, the direct path calls the
    /// wrapped client and skips those chains as well.
    /// </summary>
    public ValueTask<int> SendReceiveAsync(ReadOnlyMemory<byte> requestBuffer, Memory<byte> responseBuffer, CancellationToken cancellationToken)
        => _sendReceiveFunction.HasPolicies()
            ? _sendReceiveFunction.ExecuteAsync(async t => {
                await SendAsync(requestBuffer, t);
                return await ReceiveAsync(responseBuffer, t);
            }, cancellationToken)
            : SendReceiveDirectAsync(requestBuffer, responseBuffer, cancellationToken);

    /// <summary>
    /// Same nesting as the overload above, with validation passed on to the receive step.
    /// </summary>
    public ValueTask<int> SendReceiveAsync(ReadOnlyMemory<byte> requestBuffer, Memory<byte> responseBuffer, Func<Memory<byte>, int, bool> validation, CancellationToken cancellationToken)
        => _sendReceiveFunction.HasPolicies()
            ? _sendReceiveFunction.ExecuteAsync(async t => {
                await SendAsync(requestBuffer, t);
                return await ReceiveAsync(responseBuffer, validation, t);
            }, cancellationToken)
            : SendReceiveDirectAsync(requestBuffer, responseBuffer, validation, cancellationToken);

    /// <summary>
    /// Used only when the request chain has no policies, so neither the send chain nor the read
    /// chain runs here.
    /// </summary>
    private async ValueTask<int> SendReceiveDirectAsync(ReadOnlyMemory<byte> requestBuffer, Memory<byte> responseBuffer, CancellationToken cancellationToken)
    {
        await _client.SendAsync(requestBuffer, cancellationToken);
        return await _client.ReceiveAsync(responseBuffer, cancellationToken);
    }

    private async ValueTask<int> SendReceiveDirectAsync(ReadOnlyMemory<byte> requestBuffer, Memory<byte> responseBuffer, Func<Memory<byte>, int, bool> validation, CancellationToken cancellationToken)
    {
        await _client.SendAsync(requestBuffer, cancellationToken);
        return await _client.ReceiveAsync(responseBuffer, validation, cancellationToken);
    }

    public ValueTask<int> ReceiveAsync(Memory<byte> buffer, CancellationToken cancellationToken) 
        => _receiveFunction.HasPolicies()
            ? _receiveFunction.ExecuteAsync(t => _client.ReceiveAsync(buffer, t), cancellationToken)
            : _client.ReceiveAsync(buffer, cancellationToken);
    /// <summary>
    /// The validation callback reaches the wrapped client unchanged, whether or not the read chain
    /// runs.
    /// </summary>
    public ValueTask<int> ReceiveAsync(Memory<byte> buffer, Func<Memory<byte>, int, bool> validation, CancellationToken cancellationToken) 
        => _receiveFunction.HasPolicies()
            ? _receiveFunction.ExecuteAsync(t => _client.ReceiveAsync(buffer, validation, t), cancellationToken)
            : _client.ReceiveAsync(buffer, validation, cancellationToken);

    public ValueTask<int> SendAsync(ReadOnlyMemory<byte> buffer, CancellationToken cancellationToken) 
        => _sendFunction.HasPolicies()
            ? _sendFunction.ExecuteAsync(t => _client.SendAsync(buffer, t), cancellationToken)
            : _client.SendAsync(buffer, cancellationToken);

    public NetworkStream GetStream() => _client.GetStream();

    public TcpClient GetUnderlyingTcpClient() => _client.GetUnderlyingTcpClient();

    public ISocket Client => _client.Client;
    public bool Connected => _client.Connected;
    public int Available => _client.Available;
    public bool ExclusiveAddressUse => _client.ExclusiveAddressUse;

    /// <summary>
    /// Disposes only the wrapped client and leaves the policy chains untouched.
    /// </summary>
    public void Dispose() => _client.Dispose();
}
