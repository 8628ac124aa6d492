using System.Data;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.Data;

namespace PrineMex.BL.Aix;

/// <summary>An asset's logon history (tblCPlogoninfo: AssetID, Domain, Username, logontime).</summary>
public partial class LogonManager : PrineMex.ILogonManager
{
    /// <summary>The user last logged on to the asset (the latest logontime of its logon history) as the asset's UserDomain and
    /// UserName, which the scan's lookup of the logged-on user's SID and the deployer's run as that user read; both stay as they
    /// are when the asset has no logon on record.</summary>
    public void GetLastLogon(object asset, IDbConnection conn, IDB database)
    {
        var scanningAsset = (IScanningAsset)asset;
        using var rows = database.ExecuteDataset(conn, "SELECT TOP 1 Domain, Username FROM tblCPlogoninfo WHERE AssetID = @AssetID ORDER BY logontime DESC",
            database.NewDBParameter("@AssetID", scanningAsset.AssetIdNumeric));
        if (rows.Rows.Count == 0) return;
        scanningAsset.UserDomain = rows.Rows[0]["Domain"] as string;
        scanningAsset.UserName = rows.Rows[0]["Username"] as string;
    }

    /// <summary>The user an agent scan found logged on, with the logon time, in the asset's logon history (tblCPlogoninfo) once.</summary>
    public void InsertLogonUserWithLogonTime(object assetIdNumeric, object ipAddress, object userDomain, object userName, object loggedOn, IDbConnection sqlCon, IDB db)
    {
        if (string.IsNullOrWhiteSpace(userName as string)) return;
        db.ExecuteNonQuery(sqlCon, "INSERT INTO tblCPlogoninfo (AssetID, Domain, Username, logontime) SELECT @AssetID, @Domain, @Username, @Logontime FROM DUAL " +
            "WHERE NOT EXISTS (SELECT 1 FROM tblCPlogoninfo WHERE AssetID = @AssetID AND Domain = @Domain AND Username = @Username AND logontime = @Logontime)",
            db.NewDBParameter("@AssetID", assetIdNumeric), db.NewDBParameter("@Domain", userDomain ?? ""), db.NewDBParameter("@Username", userName), db.NewDBParameter("@Logontime", loggedOn));
    }
}
