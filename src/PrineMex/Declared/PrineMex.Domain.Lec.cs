// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Lec;

public partial interface IPAddressExtensions
{
    System.Collections.Generic.IEnumerable<object> GetAllIpAddressesInRange(object networkAddress, object broadcastAddress, int arg2, object knownIpAddresses);
    dynamic GetBroadcastAddress(System.Net.IPAddress ipv4Address, System.Net.IPAddress subnetMask);
    dynamic GetNetworkAddress(System.Net.IPAddress ipv4Address, System.Net.IPAddress subnetMask);
    int IPAddressToNumber(object networkAddress);
    string NumberToIPAddress(uint ipAddressValue);
}
