using System.Net;
using Miletra.Protocols.Ndp.Model;

namespace Miletra.Protocols.Ndp.Services;

/// <summary>
///     Defines methods to query IPv6 neighborhood on the local Layer 2 subnet to resolve physical addresses.
/// </summary>
public interface INdpCommandClient
{
    /// <summary>
    /// Returns every matching neighbour entry; an empty set means none was found, the address is
    /// not IPv6, or the lookup failed or was cancelled.
    /// </summary>
    ValueTask<HashSet<NdpLookupResult>> Lookup(IPAddress ipAddress, IPAddress? localIpAddress = default,
        NdpClientSettings? settings = default,
        CancellationToken cancellationToken = default);
}
