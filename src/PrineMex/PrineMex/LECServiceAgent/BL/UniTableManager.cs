using System.Data;
using PrineMex.DL.Infrastructure;

namespace PrineMex.LECServiceAgent.BL;

/// <summary>
/// The cleanup of unique records (the server options' "Delete unique records from already removed data after N days"): the
/// software names (tblSoftwareUni) when this server's CleanSoftwareUnis is set. A name goes once no Windows, Mac or Linux
/// software row of any asset refers to it, its software history (tblSoftwareHist) last changed before those days and it was
/// added before them; software that is rated (approved, disapproved or unwanted: Approved other than 0) stays.
/// </summary>
public partial class UniTableManager : PrineMex.IBL.AzureAd.IUniTableManager
{
    public void CleanUpUniTables(int days, Miletra.EF.Toolkit.IDbContext context)
    {
        var connection = PrineMex.BL.Aix.SoftwareManager.Connection(context);
        DB.Instance.OpenConn(connection);
        var cleanSoftware = DB.Instance.ExecuteScalar(connection, "SELECT CleanSoftwareUnis FROM tsysASServers WHERE ServerName = @ServerName",
            DB.Instance.NewDBParameter("@ServerName", ServiceStart.ScanConfig.ThisServer));
        if (cleanSoftware == null || cleanSoftware == System.DBNull.Value || !System.Convert.ToBoolean(cleanSoftware))
            return;

        var removed = DB.Instance.ExecuteNonQuery(connection,
            "DELETE FROM tblSoftwareUni WHERE Approved = 0 AND (Added IS NULL OR Added < NOW() - INTERVAL @Days DAY) " +
            "AND NOT EXISTS (SELECT 1 FROM tblSoftware WHERE tblSoftware.softID = tblSoftwareUni.SoftID) " +
            "AND NOT EXISTS (SELECT 1 FROM tblMacApplications WHERE tblMacApplications.SoftwareUniID = tblSoftwareUni.SoftID) " +
            "AND NOT EXISTS (SELECT 1 FROM tblLinuxSoftware WHERE tblLinuxSoftware.SoftwareUniID = tblSoftwareUni.SoftID) " +
            "AND NOT EXISTS (SELECT 1 FROM tblSoftwareHist WHERE tblSoftwareHist.softid = tblSoftwareUni.SoftID AND tblSoftwareHist.lastchanged >= NOW() - INTERVAL @Days DAY)",
            DB.Instance.NewDBParameter("@Days", days));
        PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.CLEANUP, PrineMex.Logging.LogLevel.DEBUG, $"Removed {removed} unique software records");
    }
}
