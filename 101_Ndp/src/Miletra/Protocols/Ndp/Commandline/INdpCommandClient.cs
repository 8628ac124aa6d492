using Miletra.Protocols.Ndp.Model;

namespace Miletra.Protocols.Ndp.Commandline;

/// <summary>
/// A client that can perform NDP discovery via command-line
/// </summary>
public interface INdpCommandClient
{
    /// <summary>
    /// Discover the NDP information of the provided target.
    /// </summary>
    /// <param name="target">The target (IP, optional local NIC IP, etc).</param>
    /// <param name="settings">Optional NDP client settings.</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    ValueTask<HashSet<NdpLookupResult>> Lookup(NdpLookupTarget target, NdpClientSettings settings = null, CancellationToken cancellationToken = default);
}
