// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.AzureAd;

public partial class AzureAdManager : PrineMex.IBL.AzureAd.IAzureAdManager
{
    // the Entra ID device rows (tblAzureAdDevice) of the assets
    public void DeleteAzureAdDevices(System.Collections.Generic.List<int> parentList)
    {
        if (parentList.Count == 0) return;
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        using var conn = db.NewDbConnection();
        db.OpenConn(conn);
        db.ExecuteNonQuery(conn, "DELETE FROM tblAzureAdDevice WHERE AssetId IN (" + string.Join(",", parentList.Select((_, i) => "@Id" + i)) + ")",
            parentList.Select((id, i) => db.NewDBParameter("@Id" + i, id)).ToArray());
    }
    public void RefreshAzureAdUserDetails() => throw new NotImplementedException();
    public void RescanAsset(int assetId, System.DateTime rescanDate) => throw new NotImplementedException();
    public void RemoveDisabledAzureAdUsers() => throw new NotImplementedException();
    public void RemoveNotFoundAzureAdGroups() => throw new NotImplementedException();
    public void RemoveNotFoundAzureAdUsers() => throw new NotImplementedException();
}
