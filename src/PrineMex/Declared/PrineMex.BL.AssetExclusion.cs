// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.AssetExclusion;

public partial class AssetExclusionReasonManager : PrineMex.IBL.AssetExclusion.IAssetExclusionReasonManager
{
}
