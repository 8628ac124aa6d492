// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL.ChromeOs;

public partial interface IChromeOsRepository
{
    void AddOrUpdateAndSave(PrineMex.Domain.ChromeOs.ChromeOs chromeOs, Miletra.EF.Toolkit.IDbContext dbContext);
}
