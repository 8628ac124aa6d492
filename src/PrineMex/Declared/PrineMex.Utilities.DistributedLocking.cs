// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.DistributedLocking;

public partial interface IDistributedLockProvider
{
    dynamic Create(string arg0, object singleAcquisition);
}
