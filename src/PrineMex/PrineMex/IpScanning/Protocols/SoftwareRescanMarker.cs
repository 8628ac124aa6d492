// The IP scan's static way to the catalog software manager (the Windows scan calls the same member on it).
namespace PrineMex.IpScanning.Protocols;

public static partial class SoftwareRescanMarker
{
    public static void MarkAssetSoftwareForRescan(object assetID, object assetType) =>
        PrineMex.DiContainer.GetInstance<PrineMex.IBL.CatalogSoftware.ICatalogSoftwareManager>().MarkAssetSoftwareForRescan(assetID, assetType);
}
