using Miletra.Protocols.Ndp.Model;

namespace Miletra.Protocols.Ndp.Networking;

/// <summary>
/// A client that can perform NDP discovery via the network
/// </summary>
public interface INetworkNdpClient
{
    /// <summary>
    /// Discover the NDP information of the provided target.
    /// </summary>
    /// <param name="target">The target (IP, optional local NIC IP, etc).</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    ValueTask<NdpLookupResult> Lookup(NdpLookupTarget target, CancellationToken cancellationToken = default);
}
