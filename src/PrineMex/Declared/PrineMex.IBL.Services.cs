// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.Services;

public partial interface IAssetServiceStartModeManager
{
}

public partial interface IAssetServiceStateManager
{
}
