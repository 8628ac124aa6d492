// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.AzureAd;

public partial class AzureAdManager
{
    public void RefreshAzureAdUserDetails() => throw new NotImplementedException();
    public void RescanAsset(int assetId, System.DateTime rescanDate) => throw new NotImplementedException();
    public void RemoveNotFoundAzureAdGroups() => throw new NotImplementedException();
    public void RemoveNotFoundAzureAdUsers() => throw new NotImplementedException();
}
