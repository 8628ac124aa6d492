// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL.Features;

public partial interface IFeatureRepository
{
    System.Collections.Generic.List<string> GetByAssetIdAndFeatureName(object assetIdNumeric, string arg1, object context);
}
