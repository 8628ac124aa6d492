// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.DatabaseCache;

public partial class ExtendedDisplayUniCache
{
    public ExtendedDisplayUniCache(PrineMex.Config.ScanConfiguration arg0) { }
    public System.Collections.Generic.List<PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni> GetExtendedDisplayUnis() => throw new NotImplementedException();
}
