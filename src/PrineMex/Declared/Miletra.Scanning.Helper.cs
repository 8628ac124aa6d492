// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.Scanning.Helper;

public partial interface IMuiCacheManager
{
    bool TryGetValue(string empty, out string cachedValue);
}
