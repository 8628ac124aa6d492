using Miletra.Protocols.Ndp.Model;

namespace Miletra.Protocols.Ndp;

/// <summary>
/// Entry point for NDP lookups. A set is returned because one address can map to several MAC or NIC
/// pairs, and an empty set means nothing was found.
/// </summary>
public interface INdpClient
{
    /// <summary>
    /// Perform an ndp-lookup of the specified target.
    /// </summary>
    /// <param name="target">The target host.</param>
    /// <param name="settings">Optional settings for the NDP-lookup.</param>
    /// <param name="cancellationToken"></param>
    /// <returns>The result of the NDP lookup.</returns>
    /// <remarks>In the case of network races, multiple MAC addresses may be returned; the caller should send a ping to all entries to update the network tables.</remarks>
    ValueTask<HashSet<NdpLookupResult>> Lookup(NdpLookupTarget target, NdpClientSettings settings = null, CancellationToken cancellationToken = default);
}
