// The Entra ID (Azure AD) rows the cleanups remove: the device rows of removed assets and the users read as disabled.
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
    // the Entra ID users the last scan read as disabled (tblAzureAdUser.AccountEnabled 0), with their group memberships and scans
    public void RemoveDisabledAzureAdUsers()
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        using var conn = db.NewDbConnection();
        db.OpenConn(conn);
        using var users = db.ExecuteDataset(conn, "SELECT Id, UserPrincipalName FROM tblAzureAdUser WHERE AccountEnabled = 0");
        foreach (System.Data.DataRow user in users.Rows)
        {
            db.ExecuteNonQuery(conn, "DELETE FROM tblAzureAdGroupMember WHERE UserId = @Id", db.NewDBParameter("@Id", user["Id"]));
            db.ExecuteNonQuery(conn, "DELETE FROM tblAzureAdUserScan WHERE AzureId = @Id", db.NewDBParameter("@Id", user["Id"]));
            db.ExecuteNonQuery(conn, "DELETE FROM tblAzureAdUser WHERE Id = @Id", db.NewDBParameter("@Id", user["Id"]));
            PrineMex.Logging.Logger.DBG($"Microsoft Entra ID user {user["UserPrincipalName"]} ({user["Id"]}) removed permanently by Microsoft Entra ID user cleanup (disabled in Microsoft Entra ID)");
        }
    }
}
