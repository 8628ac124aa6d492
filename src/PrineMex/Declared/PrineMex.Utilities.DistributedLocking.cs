// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.DistributedLocking;

public partial interface IDistributedLockProvider
{
    PrineMex.Utilities.Sql.SqlDistributedLock Create(string name, PrineMex.Domain.AzureAd.DistributedLockMode mode);
}
