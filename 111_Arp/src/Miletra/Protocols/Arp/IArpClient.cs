using Miletra.Networking.Abstractions;

using Miletra.Protocols.Arp.Model;

using LocalNetworkInterface = Miletra.NetworkInterfaces.Model.LocalNetworkInterface;

namespace Miletra.Protocols.Arp;

/// <summary>
/// Provides the entrypoints for the ARP protocol.
/// </summary>
public interface IArpClient
{
    /// <summary>
    /// Perform an ARP lookup.
    /// </summary>
    /// <param name="target">An <see cref="ArpLookupTarget"/> instance.</param>
    /// <param name="settings">An <see cref="ArpClientSettings"/> instance.</param>
    /// <param name="cancellationToken">An optional <see cref="CancellationToken"/> instance.</param>
    /// <returns></returns>
    Task<HashSet<ArpLookupResponse>> Lookup(
        ArpLookupTarget target,
        ArpClientSettings settings = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Perform an ARP lookup for all local network interfaces to find their IP addresses.
    /// </summary>
    /// <param name="settings">An <see cref="ArpClientSettings"/> instance.</param>
    /// <param name="cancellationToken">An optional <see cref="CancellationToken"/> instance.</param>
    /// <returns></returns>
    Task<HashSet<ArpLookupResponse>> GetIpInfo(
        ArpNetworkInterfaceFilter nicFilter = null,
        string networkNamespace = null,
        ArpClientSettings settings = null,
        CancellationToken cancellationToken = default);
}
