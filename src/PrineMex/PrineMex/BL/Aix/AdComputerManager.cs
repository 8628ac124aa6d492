using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;
using PrineMex.Domain.Enums;

namespace PrineMex.BL.Aix;

/// <summary>The non-Windows computers an ADSI path lists: the asset the AD computer object is linked to, before the IP scan the
/// schedule queues for its address fills it in.</summary>
public partial class AdComputerManager : PrineMex.IBL.ActiveDirectory.IAdComputerManager
{
    /// <summary>The asset with the computer's MAC, else the asset of that name at its address, else one added under the key the IP
    /// scan gives a named device (domain\name\site) while the licence allows new assets; 0 when none.</summary>
    public int AddNonWindowsComputer(string ipAddress, object macAddress, string computerName, string netbios, object context)
    {
        var (db, conn) = AssetMacAddressManager.Open((IDbContext)context);
        var mac = macAddress?.ToString();
        var id = string.IsNullOrWhiteSpace(mac) ? null
            : db.ExecuteScalar(conn, "SELECT TOP 1 AssetID FROM tblAssets WHERE Mac = @Mac ORDER BY Lastseen DESC", db.NewDBParameter("@Mac", mac));
        if (id == null || id == System.DBNull.Value)
            id = db.ExecuteScalar(conn, "SELECT TOP 1 AssetID FROM tblAssets WHERE IPAddress = @IPAddress AND AssetName = @AssetName ORDER BY Lastseen DESC",
                db.NewDBParameter("@IPAddress", ipAddress), db.NewDBParameter("@AssetName", computerName));
        if (id != null && id != System.DBNull.Value) return System.Convert.ToInt32(id);
        if (ServiceStart.ScanConfig.ShouldStopAssetCreation(conn)) return 0;
        return Add(db, conn, ipAddress, mac, computerName, netbios);
    }

    internal static int Add(PrineMex.DL.Infrastructure.DB db, System.Data.IDbConnection conn, string ipAddress, string mac, string computerName, string netbios)
    {
        var id = 0;
        db.ExecuteInsert(conn, "INSERT INTO tblAssets (AssetUnique, AssetName, Domain, IPAddress, Mac, Scanserver, ScannedBy, Firstseen, Lastseen) " +
            "VALUES (@AssetUnique, @AssetName, @Domain, @IPAddress, @Mac, @Scanserver, @ScannedBy, GETDATE(), GETDATE())", ref id,
            db.NewDBParameter("@AssetUnique", netbios + "\\" + computerName + "\\" + ServiceStart.ScanConfig.SiteId), db.NewDBParameter("@AssetName", computerName),
            db.NewDBParameter("@Domain", netbios), db.NewDBParameter("@IPAddress", ipAddress), db.NewDBParameter("@Mac", string.IsNullOrWhiteSpace(mac) ? null : mac),
            db.NewDBParameter("@Scanserver", ServiceStart.ScanConfig.ThisServer), db.NewDBParameter("@ScannedBy", (int)ScannedBy.Adsi));
        db.ExecuteNonQuery(conn, "INSERT INTO tblAssetCustom (AssetID, State, Lastchanged) VALUES (@AssetID, 1, GETDATE())", db.NewDBParameter("@AssetID", id));
        return id;
    }
}
