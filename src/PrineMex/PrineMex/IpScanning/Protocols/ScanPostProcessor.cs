// After the IP scan's save: the asset's ID (read back by its unique key where the save path did not set it, as ProcessAsset does)
// and the SMB identifiers the Windows port scan captured, sent to the device's fingerprint (NetBiosSmbScanner.SaveNetBiosData).
using PrineMex.BL.MacAddress;

namespace PrineMex.IpScanning.Protocols;

public static partial class ScanPostProcessor
{
    public static void SendPackagesAndRetrieveAssetId(object asset, Miletra.Protocols.Smb.NetBiosAndSmbScanData dnsNetBiosAndSmbScanData, object dbContext)
    {
        var scanned = (PrineMex.Domain.Scanning.IScanningAsset)asset;
        var context = (Miletra.EF.Toolkit.IDbContext)dbContext;
        if (string.IsNullOrWhiteSpace(scanned.AssetID) && !string.IsNullOrWhiteSpace(scanned.AssetUnique))
        {
            var id = IpScanner.GetAssetIdByUnique(scanned.AssetUnique, AssetMacAddressManager.Open(context).Item2);
            if (id > 0)
                scanned.AssetID = id.ToString();
        }
        PrineMex.DiContainer.GetInstance<INetBiosScanner>().SaveNetBiosData(scanned, dnsNetBiosAndSmbScanData, context);
    }
}
