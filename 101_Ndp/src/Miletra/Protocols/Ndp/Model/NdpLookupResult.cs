/*
 * Immutable result of a neighbor lookup, pairing a remote IP with its resolved MAC, the local
 * address used, and subnet membership.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.NetworkInformation;

namespace Miletra.Protocols.Ndp.Model;

[ExcludeFromCodeCoverage]
public sealed record NdpLookupResult (
    IPAddress IpAddress,
    IPAddress LocalIpAddress,
    PhysicalAddress MacAddress,
    bool IsInSameSubnet) {
    public override string ToString () => $"{IpAddress} => {MacAddress} via {LocalIpAddress}";
}
