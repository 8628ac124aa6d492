using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace PrineMex.Utilities.IpAddresses;

public static partial class IpAddressesLoggedOnUtils
{
    /// <summary>The IPv4 addresses of a Windows adapter row (tblNetwork.IPAddress, the adapter's address list), in the order the adapter lists them.</summary>
    public static IEnumerable<string> GetAdapterIpAddressesInPriorityOrder(System.Data.DataRow adapterRow) =>
        (adapterRow["IPAddress"] as string ?? "").Split(',', ';', ' ').Select(address => address.Trim())
            .Where(address => IPAddress.TryParse(address, out var ip) && ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork).ToList();
}
