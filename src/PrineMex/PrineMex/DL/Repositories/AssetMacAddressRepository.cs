namespace PrineMex.DL.Repositories;

public partial class AssetMacAddressRepository
{
    /// <summary>Sets (found) or clears the scan type's bit on every stored row of these MAC addresses (as AssetMacAddressManager does).</summary>
    public void MarkLastSeenByScanType(object arg0, object windows, bool arg2, PrineMex.DL.DatabaseContext databaseContext) =>
        PrineMex.BL.MacAddress.AssetMacAddressManager.MarkLastSeen(arg0, windows, arg2, databaseContext);
}
