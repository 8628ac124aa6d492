// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.Autorun;

public partial interface IAutorunLocManager
{
}

public partial interface IAutorunManager
{
}

public partial interface IAutorunUniManager
{
}
