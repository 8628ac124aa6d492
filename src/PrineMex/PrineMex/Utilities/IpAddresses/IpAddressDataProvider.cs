// [SVC-4] 165's vCenter/ESXi clients resolve a guest's name to an address through this: the FQDN first, else the asset name.
namespace PrineMex.Utilities.IpAddresses;

public partial class IpAddressDataProvider
{
    public string GetIpAddressForFqdnOrHostName(string fqdn, string assetName)
    {
        var ip = string.IsNullOrWhiteSpace(fqdn) ? string.Empty : IpTools.GetIpAddress(fqdn);
        if (ip.Length == 0 && !string.IsNullOrWhiteSpace(assetName)) ip = IpTools.GetIpAddress(assetName);
        return ip.Length == 0 ? null : ip;
    }
}
