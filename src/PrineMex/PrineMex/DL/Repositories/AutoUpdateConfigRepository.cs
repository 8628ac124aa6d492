using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;

namespace PrineMex.DL.Repositories;

/// <summary>tsysAutoUpdateConfig: the auto-update settings, whose first row the AutoUpdate program and the web console read
/// (the console makes row 1 when there is none, with no update days).</summary>
public partial class AutoUpdateConfigRepository : IRepository, global::PrineMex.IDL.AutoUpdate.IAutoUpdateConfigRepository
{
    /// <summary>The auto-update type (AutoUpdateType: 0 off, 1 one time, 2 repeated) of the first row, its change stamped.</summary>
    public void UpdateType(int arg0, IDbContext arg1)
    {
        var (db, conn) = AssetMacAddressManager.Open(arg1);
        db.ExecuteNonQuery(conn, "INSERT INTO tsysAutoUpdateConfig (AutoUpdateId, AutoUpdateType, LastChanged, Days, AvailableUpdateInstallationTimeFrameStart) " +
            "SELECT 1, 0, GETDATE(), '0000000', '2000-01-01 00:00:00' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tsysAutoUpdateConfig)");
        db.ExecuteNonQuery(conn, "UPDATE tsysAutoUpdateConfig SET AutoUpdateType = @Type, LastChanged = GETDATE() " +
            "WHERE AutoUpdateId = (SELECT MIN(AutoUpdateId) FROM (SELECT AutoUpdateId FROM tsysAutoUpdateConfig) c)", db.NewDBParameter("@Type", arg0));
    }
}
