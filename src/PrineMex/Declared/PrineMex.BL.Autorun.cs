// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Autorun;

public partial class AutorunLocManager : PrineMex.IBL.Autorun.IAutorunLocManager
{
}

public partial class AutorunManager : PrineMex.IBL.Autorun.IAutorunManager
{
}

public partial class AutorunUniManager : PrineMex.IBL.Autorun.IAutorunUniManager
{
}
