// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Services;

public partial class AssetServiceStartModeManager : PrineMex.IBL.Services.IAssetServiceStartModeManager
{
}

public partial class AssetServiceStateManager : PrineMex.IBL.Services.IAssetServiceStateManager
{
}
