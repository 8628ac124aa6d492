/*
 * Source-generated regex that matches, case-insensitively, one text line holding an IP address, a
 * six-pair hex MAC address and an interface name.
 */
using System.Text.RegularExpressions;

namespace Miletra.Protocols.Ndp;

internal static partial class NdpClientExtensions
{
    [GeneratedRegex(@"^(?<ip>[%%\p{Nd}A-Fa-f:.]+)\s+(?<mac>(?:[0-9a-fA-F]{2}(-)?){5}[0-9a-fA-F]{2})\s+(?<interface>[^\n\r]+)(?:\r?\n |$)", RegexOptions.IgnoreCase | RegexOptions.None)]
    private static partial Regex NdpNeighborDiscoveryCli();
}
