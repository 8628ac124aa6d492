// Missing product code: the interface and the other half of 217's partial IpAddressDataProvider.
using System.Net.NetworkInformation;
using System.Net.Sockets;
using NetTools;

namespace Miletra.Discovery.Common.IpAddress;

public interface IIpAddressDataProvider
{
    IEnumerable<IPAddressRange> GetNetworkAddresses();
}

public partial class IpAddressDataProvider
{
    /// <summary>The IPv4 addresses (with their masks) of this machine's interfaces that are up, loopback left out.</summary>
    protected virtual IEnumerable<UnicastIPAddressInformation> GetNetworkInterfaces() =>
        NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            .SelectMany(n => n.GetIPProperties().UnicastAddresses)
            .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork && a.IPv4Mask is not null);
}
