namespace Miletra.Scanning.Helper;

/// <summary>The MUI cache of a program that keeps none (the agent): no "@file,-id" text is known, so names stay as the rules give them.</summary>
public class MuiCacheManagerEmpty : IMuiCacheManager
{
    public bool TryGetValue(string empty, out string cachedValue)
    {
        cachedValue = null;
        return false;
    }
}
