using System.Net;
using Miletra.Protocols.Ndp.Model;

namespace Miletra.Protocols.Ndp.Services;

/// <summary>
///     Defines methods to query IPv6 neighborhood on the local Layer 2 subnet to resolve physical addresses.
/// </summary>
public interface IPcapNdpClient
{
    /// <summary>
    /// Returns a single result, unlike the neighbour-table client, which may report the same
    /// address on several cards.
    /// </summary>
    ValueTask<NdpLookupResult> Lookup(IPAddress ipAddress, IPAddress? localIpAddress = default,
        NdpClientSettings? settings = default,
        CancellationToken cancellationToken = default);
}
