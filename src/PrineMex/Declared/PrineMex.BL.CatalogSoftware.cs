// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.CatalogSoftware;

public partial class CatalogSoftwareManager : PrineMex.IBL.CatalogSoftware.ICatalogSoftwareManager
{
    public void MarkAssetSoftwareForRescan(object assetID, object assetType) => throw new NotImplementedException();
}
