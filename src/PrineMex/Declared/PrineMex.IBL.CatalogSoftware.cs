// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.CatalogSoftware;

public partial interface ICatalogSoftwareManager
{
    void MarkAssetSoftwareForRescan(object assetID, object assetType);
}
