// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.AzureAd;

public partial interface IAzureAdManager
{
    void DeleteAzureAdDevices(System.Collections.Generic.List<int> parentList);
    void RefreshAzureAdUserDetails();
    void RescanAsset(int assetId, System.DateTime rescanDate);
    void RemoveDisabledAzureAdUsers();
    void RemoveNotFoundAzureAdGroups();
    void RemoveNotFoundAzureAdUsers();
}

public partial interface IUniTableManager
{
    void CleanUpUniTables(int days, Miletra.EF.Toolkit.IDbContext context);
}
