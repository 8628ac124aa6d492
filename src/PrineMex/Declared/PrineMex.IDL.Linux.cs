// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL.Linux;

public partial interface ILinuxSystemRepository
{
    void AddOrUpdateAndSave(PrineMex.Domain.Mac.LinuxSystem linuxSystem, Miletra.EF.Toolkit.IDbContext dbContext);
    void DeleteByAssetId(int assetId, Miletra.EF.Toolkit.IDbContext context);
}
