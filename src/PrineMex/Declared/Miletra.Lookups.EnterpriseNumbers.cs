// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.Lookups.EnterpriseNumbers;

public static partial class Lookup
{
    public static bool TryGetEnterprise(int enterpriseNumber, out string name) => throw new NotImplementedException();
}
