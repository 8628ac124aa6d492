// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.MacAddress;

public partial class AssetMacAddressManager : PrineMex.IBL.IAssetMacAddressManager
{
    public void CreateMacAddress(object assetMacAddress, object hyperV, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public dynamic GetAllAssetIdsByMacAddress(object hypervGuestNicAddress, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void MarkLastSeenByScanType(object arg0, object scannedBy, bool arg2, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void RemoveMacAddressesForAssetId(object assetIdNumeric, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
}

public static partial class Relation
{
    public enum RelationDirection { Normal, Inverse, Bidirectional }
}

public partial class TsysOidLookupCachedRow
{
    public global::PrineMex.Utilities.BaseClasses.AssetTypes ItemType { get; set; }
}

public partial class WindowsPrimaryMacAddressSelector
{
    public string GetPrimaryMacAddress(Miletra.EF.Toolkit.IDbContext dbContext, object assetIdNumeric, object ipAddress) => throw new NotImplementedException();
}
