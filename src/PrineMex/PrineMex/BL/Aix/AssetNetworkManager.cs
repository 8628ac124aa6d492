using PrineMex.BL.MacAddress;

namespace PrineMex.BL.Aix;

/// <summary>An asset's network adapters as its Windows scan stored them (tblNetwork).</summary>
public partial class AssetNetworkManager : PrineMex.IBL.DriverScanning.IAssetNetworkManager
{
    /// <summary>The MAC of the asset's adapter that holds the address: the same lookup as the IP scan's primary MAC
    /// (WindowsPrimaryMacAddressSelector); null when none does.</summary>
    public string GetMacAddress(object assetId, object ipAddress, Miletra.EF.Toolkit.IDbContext dbContext) =>
        new WindowsPrimaryMacAddressSelector().GetPrimaryMacAddress(dbContext, assetId, ipAddress);
}
