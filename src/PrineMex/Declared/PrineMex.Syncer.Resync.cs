// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Syncer.Resync;

public partial interface IResyncService
{
    dynamic ResyncAll(string connectionString, bool arg1, bool arg2);
    dynamic ResyncEntityType(string connectionString, object installation);
}

public class ResyncService : IResyncService
{
    public dynamic ResyncAll(string connectionString, bool arg1, bool arg2) => throw new NotImplementedException();
    public dynamic ResyncEntityType(string connectionString, object installation) => throw new NotImplementedException();
}
