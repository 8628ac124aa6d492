using Miletra.FluentResults;
using Miletra.Protocols.Arp;
using Miletra.Protocols.Arp.Model;

/// <summary>
/// Provides a low-level implementation for sending and receiving ARP requests.
/// </summary>
internal interface IArpTargetLookup
{
    /// <summary>
    /// Perform an ARP lookup.
    /// </summary>
    /// <param name="target">An <see cref="ArpLookupTarget"/> instance.</param>
    /// <param name="cancellationToken">A <see cref="CancellationToken"/> instance.</param>
    /// <returns></returns>
    Task<Result<ArpLookupResponse>> LookupTarget(ArpLookupTarget target, CancellationToken cancellationToken);
}
