// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL.Mac;

public partial interface ICatalogOsRepository
{
    PrineMex.DL.Repositories.CatalogOs FindById(object value, Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial interface IDeviceFingerPrintRepository : PrineMex.IDL.Recognition.ICanRemoveOldAndUnlinked
{
    int RemoveOldHua(Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial interface IMacOsInfoRepository
{
    void AddOrUpdateAndSave(PrineMex.Domain.Mac.MacOsInfo macOsInfo, Miletra.EF.Toolkit.IDbContext dbContext);
    void DeleteByAssetId(int assetId, Miletra.EF.Toolkit.IDbContext context);
}
