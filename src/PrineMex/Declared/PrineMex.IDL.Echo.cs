// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL.Echo;

public partial interface IEchoAssetRepository
{
    global::PrineMex.Domain.Echo.EchoAsset AddAndSave(object lsAgentAsset, Miletra.EF.Toolkit.IDbContext dbContext);
    global::PrineMex.Domain.Echo.EchoAsset FindByAssetId(int assetId, Miletra.EF.Toolkit.IDbContext dbContext);
    dynamic FindById(System.Guid assetKey, Miletra.EF.Toolkit.IDbContext dbContext);
    void RemoveAndSave(object existingEchoAsset, Miletra.EF.Toolkit.IDbContext dbContext);
    void RemoveById(System.Guid echoAssetId, Miletra.EF.Toolkit.IDbContext dbContext);
    global::PrineMex.Domain.Echo.EchoAsset UpdateAndSave(object existingEchoAsset, Miletra.EF.Toolkit.IDbContext dbContext);
    void UpdateAssetId(object echoAsset, int assetId, Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial interface IEchoGroupRepository
{
    dynamic FindById(object echoGroupID, Miletra.EF.Toolkit.IDbContext dbContext);
    System.Guid GetDefaultGroupId(Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial interface IEchoRelayConfigRepository
{
    dynamic GetEchoRelayConfig(Miletra.EF.Toolkit.IDbContext dbContext, object arg1);
}
