using System.CodeDom.Compiler;

namespace Miletra.Protocols.DnsSd;

/// <summary>
///     DNS-SD client settings.
/// </summary>
/// <param name="Port">The port to use.</param>
/// <param name="SendTimeoutMilliseconds">The time to wait for an answer before declaring a timeout (in ms).</param>
/// <param name="MinReceiveTimeoutMilliseconds">The minimum time to wait while receiving answers (in ms).</param>
/// <param name="MaxReceiveTimeoutMilliseconds">The maximum time to wait while receiving answers (in ms).</param>
public record DnsSdClientMulticastSettings(
    ushort Port = 5353,
    int SendTimeoutMilliseconds = 1000,
    int MinReceiveTimeoutMilliseconds = 1000,
    int MaxReceiveTimeoutMilliseconds = 2000)
{
    /// <summary>
    /// All defaults: port 5353, 1000 ms send timeout, receive wait between 1000 and 2000 ms.
    /// </summary>
    public static DnsSdClientMulticastSettings Default { get; } = new();
}
