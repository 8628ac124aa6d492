namespace PrineMex.Domain.Mac;

public static partial class MacScanMapper
{
    // the Mac agent's scan, kept on the asset for MacRepository.SaveMacInfo; name (the asset's, which SaveMacAsset does not set
    // otherwise) from the OS section's computer name, model and serial from the
    // hardware overview, IP and MAC from the first network service with an IPv4 address other than loopback
    public static global::PrineMex.Domain.Scanning.ScanningAsset MapMacScanResultToAsset(PrineMex.Domain.Mac.MacScanResult scanner, global::PrineMex.Domain.Scanning.ScanningAsset asset)
    {
        asset.MacScanResult = scanner;
        asset.Hostname = scanner?.MacOSInfo?.ComputerName;
        asset.AssetName = asset.Hostname ?? asset.AssetName;
        asset.Model = scanner?.MacHwOverview?.MachineModel ?? string.Empty;
        asset.SerialNumber = scanner?.MacHwOverview?.SerialNumber ?? string.Empty;
        foreach (var network in scanner?.MacNetworks ?? [])
        {
            System.Collections.Generic.IEnumerable<object> addresses = network.IPv4?.Addresses;
            var ip = addresses?.Select(a => a?.ToString()).FirstOrDefault(a => !string.IsNullOrWhiteSpace(a) && !a.StartsWith("127."));
            if (ip != null)
            {
                asset.IpAddress = ip;
                asset.Mac = network.Ethernet?.MacAddress;
                break;
            }
        }
        return asset;
    }
}
