/*
 * Parses raw Ethernet frame bytes; the out response is non-null whenever TryParse returns true.
 */
using Miletra.Heijden.Dns;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Concurrent;

namespace Miletra.Protocols.DnsSd
{
    public interface IDnsSdParser
    {
        bool TryParse(byte[] ethernetPacketBytes, [NotNullWhen(true)] out Response? response, out DnsSdParseResult result);
    }
}
