/*
 * Wraps another IUdpClient and forwards its calls to it, adding policy handling only around
 * connecting. Each Connect overload runs through the connect chain when that chain has policies,
 * and otherwise calls the wrapped client directly. The policy path is synchronous over an
 * asynchronous chain: the callback connects and returns a completed task, and the caller blocks
 * until the chain finishes, so connect failures arrive as exceptions on the calling thread. The
 * private helpers pair one send with the next receive on the same wrapped client. Properties and
 * Dispose pass straight through.
 */
using Miletra.Networking.Abstractions;
using Miletra.Networking.Resilience;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// Datagram UDP.
/// </summary>
internal sealed partial class ResilientUdpClient : IUdpClient
{
    /// <summary>
    /// Every call ends on this client; the wrapper holds no socket of its own.
    /// </summary>
    private readonly IUdpClient implementation;
    private readonly PolicyChain connectPipeline;
    private readonly PolicyChain requestPipeline;
    private readonly PolicyChain sendPipeline;
    private readonly PolicyChain readPipeline;

    public ResilientUdpClient(IUdpClient implementation, ResiliencePipelineCollection resiliencePipelineCollection)
    {
        this.implementation = implementation;
        // Each chain is read once here, and every later call uses the stored chain.
        connectPipeline = resiliencePipelineCollection.ConnectPipeline();
        requestPipeline = resiliencePipelineCollection.RequestPipeline();
        sendPipeline = resiliencePipelineCollection.SendPipeline();
        readPipeline = resiliencePipelineCollection.ReadPipeline();
    }

    public void Connect(IPEndPoint endPoint)
    {
        // With no policies, the chain is skipped, along with its task and blocking wait.
        if (!connectPipeline.HasPolicies())
        {
            implementation.Connect(endPoint);
            return;
        }

        // The callback ignores its token and the chain is given CancellationToken.None, so the
        // caller has no way to cancel this wait.
        connectPipeline.ExecuteAsync((cancellationToken) =>
        {
            implementation.Connect(endPoint);
            return ValueTask.CompletedTask;
        }, CancellationToken.None).AsTask().GetAwaiter().GetResult();
    }

    public void Connect(IPAddress address, ushort port)
    {
        if (!connectPipeline.HasPolicies())
        {
            implementation.Connect(address, port);
            return;
        }

        connectPipeline.ExecuteAsync((cancellationToken) =>
        {
            implementation.Connect(address, port);
            return ValueTask.CompletedTask;
        }, CancellationToken.None).AsTask().GetAwaiter().GetResult();
    }

    public void Connect(string hostname, ushort port)
    {
        if (!connectPipeline.HasPolicies())
        {
            implementation.Connect(hostname, port);
            return;
        }

        connectPipeline.ExecuteAsync((cancellationToken) =>
        {
            implementation.Connect(hostname, port);
            return ValueTask.CompletedTask;
        }, CancellationToken.None).AsTask().GetAwaiter().GetResult();
    }

    /// <summary>
    /// Sends a datagram (connectionless protocol) to network host.
    /// </summary>
    private async ValueTask<UdpReceiveResult> SendThenReceiveDirectAsync(ReadOnlyMemory<byte> datagram, CancellationToken cancellationToken = default)
    {
        // The receive starts only after the send completes, and it returns whatever datagram
        // arrives next, which need not be a reply to this one.
        await implementation.SendAsync(datagram, cancellationToken);
        return await implementation.ReceiveAsync(cancellationToken);
    }

    /// <summary>
    /// Sends a datagram (connectionless protocol) to network host.
    /// </summary>
    private async ValueTask<UdpReceiveResult> SendThenReceiveDirectAsync(ReadOnlyMemory<byte> datagram, IPEndPoint endPoint, CancellationToken cancellationToken = default)
    {
        await implementation.SendAsync(datagram, endPoint, cancellationToken);
        // The reply is not checked against endPoint, so a datagram from another sender can be
        // returned.
        return await implementation.ReceiveAsync(cancellationToken);
    }

    /// <summary>
    /// Sends a datagram (connectionless protocol) to network host.
    /// </summary>
    private async ValueTask<UdpReceiveResult> SendThenReceiveDirectAsync(ReadOnlyMemory<byte> datagram, string hostname, ushort port, CancellationToken cancellationToken = default)
    {
        await implementation.SendAsync(datagram, hostname, port, cancellationToken);
        return await implementation.ReceiveAsync(cancellationToken);
    }

    public UdpClient GetUnderlyingUdpClient()
    {
        return implementation.GetUnderlyingUdpClient();
    }

    public ISocket Client => implementation.Client;

    public int Available => implementation.Available;

    public bool ExclusiveAddressUse => implementation.ExclusiveAddressUse;

    /// <summary>
    /// Disposing the wrapper also disposes the wrapped client, so callers must not keep using that
    /// client afterwards.
    /// </summary>
    public void Dispose()
    {
        implementation.Dispose();
    }

    private ValueTask<UdpReceiveResult> ReceiveDirectAsync(CancellationToken cancellationToken)
    {
        return implementation.ReceiveAsync(cancellationToken);
    }
}
