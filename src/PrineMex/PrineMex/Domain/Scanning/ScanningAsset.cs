namespace PrineMex.Domain.Scanning;

public partial class ScanningAsset
{
    /// <summary>Gives the asset a type to be saved with while its scan has not determined one (AssetTypeDetermined stays as it is, so the
    /// type exclusions do not apply to the guess).</summary>
    public void SetProvisionalAssetType(object networkDevice) => AssetType = (PrineMex.Utilities.BaseClasses.AssetTypes)networkDevice;
}
