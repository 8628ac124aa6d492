// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.NetworkDiscovery.OT;

public partial interface IDeduplicationManagerOT
{
    PrineMex.Domain.Asset GetExistingAsset(object mac, Miletra.EF.Toolkit.IDbContext context);
    bool IsExistingDataMoreImportant(object assetIdNumeric, object existingType);
}
