using System.CodeDom.Compiler;
using System.Net;

using Miletra.NetworkInterfaces;

namespace Miletra.Protocols.DnsSd;

/// <summary>
///     DNS-SD client settings.
/// </summary>
/// <param name="Port">The port to use.</param>
/// <param name="LocalAddress">The local address to send a mDNS query from.</param>
/// <param name="NetworkNamespace">
///     If this setting is used, this indicates the name of the network namespace to use. This parameter is specific to
///     Linux systems.
/// </param>
/// <param name="TimeoutMilliseconds">The time to wait for an answer before declaring a timeout (in ms).</param>
/// <param name="UseCache">
///     If true, the mDNS change will only be sent to the cache of that device instead of
///     asking it to refresh everything.
/// </param>
/// <param name="Retries">The count of retries to use in case no device responds to the query.</param>
public record DnsSdClientSettings(
    ushort Port = 5353,
    IPAddress? LocalAddress = null,
    string? NetworkNamespace = null,
    int TimeoutMilliseconds = 2000,
    bool UseCache = false,
    byte Retries = 1)
{
    /// <summary>
    /// Same values as the parameterless defaults: port 5353, no local address, no namespace, 2000
    /// ms timeout, no cache, one retry.
    /// </summary>
    public static DnsSdClientSettings Default { get; } =
        new(5353, null, null);
}
