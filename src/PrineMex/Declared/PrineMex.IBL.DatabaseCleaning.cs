// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.DatabaseCleaning;

public partial interface IDuplicatesCleanup
{
    int CleanUp();
}

public partial interface ISoftwareHistoryManager
{
    int CleanUpSoftwareHistoryDuplicates(Miletra.EF.Toolkit.IDbContext dbContext, int maxAmountOfIdsToGet);
}
