/*
 * For each network adapter, yields the IPv4 range of host addresses between its network address
 * and its broadcast address, leaving out both of those ends.
 */
using Miletra.Discovery.Common.Extensions;
using NetTools;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace Miletra.Discovery.Common.IpAddress;

public partial class IpAddressDataProvider : IIpAddressDataProvider
{
    public IEnumerable<IPAddressRange> GetNetworkAddresses()
    {
        foreach (var adapter in GetNetworkInterfaces())
        {
            var networkId = adapter.Address.GetNetworkAddress(adapter.IPv4Mask);
            var bcastadr = adapter.Address.GetBroadcastAddress(adapter.IPv4Mask);

            var rangeStart = networkId.ToNumber() + 1;
            // When the network and broadcast addresses are equal or adjacent, start ends up above
            // end, and the swap below keeps the range ordered.
            var rangeEnd = bcastadr.ToNumber() - 1;

            // Fix reversed ranges
            if (rangeEnd < rangeStart)
            {
                (rangeEnd, rangeStart) = (rangeStart, rangeEnd);
            }

            yield return new IPAddressRange(rangeStart.ToIpAddress(), rangeEnd.ToIpAddress());
        }
    }
}
