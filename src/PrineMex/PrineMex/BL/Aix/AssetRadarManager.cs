using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;

namespace PrineMex.BL.Aix;

/// <summary>tblAssetRadarDevice: the devices a scanning server's asset radar saw (MAC, addresses, when last seen).</summary>
public partial class AssetRadarManager : global::PrineMex.IBL.Recognition.IAssetRadarManager
{
    /// <summary>Deletes the devices this server's radar saw and has not seen for the given days.</summary>
    public void CleanOlderDevices(int days, string thisServer, IDbContext context)
    {
        var (db, conn) = AssetMacAddressManager.Open(context);
        db.ExecuteNonQuery(conn, "DELETE FROM tblAssetRadarDevice WHERE Scanserver = @Server AND LastSeen < DATE_SUB(NOW(), INTERVAL @Days DAY)",
            db.NewDBParameter("@Server", thisServer), db.NewDBParameter("@Days", days));
    }
}
