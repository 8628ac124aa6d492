// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL.Features;

public partial interface IFeatureRepository
{
    dynamic GetByAssetIdAndFeatureName(object assetIdNumeric, string arg1, object context);
}
