/*
 * Loads the scanning queue page for the scan server the current user has selected. On a first
 * load, a selected server is compared with the servers available to the user, and the page
 * redirects to its own path when there is no match. A clearQueue request then deletes that
 * server's scans through a stored procedure and stops there. Otherwise the protected tables and
 * counts are filled from stored procedures keyed by the host part of the server name, and the page
 * markup reads them from there.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS;
using LS.CustomControls;

public partial class Scanning_ScanningQueue_Default : System.Web.UI.Page
{
    public string Ipscanquecount;
    public string ActiveWorkgscanquecount;
    protected System.Data.DataTable Servers;
    protected string Scanserver = LS.General.GetScanServer();
    protected System.Data.DataRow Serverinfo;
    protected System.Data.DataTable Ipscanp;
    protected System.Data.DataTable Windowsscanning;
    protected System.Data.DataTable LsAgentAndPush;
    protected System.Data.DataTable AlternativeScans;
    protected int Ipscanproc;
    protected int Windowsscanproc;

    public bool HasLsAgentsOrPush
    {
        get
        {
            // Returns whatever the setting check reports for this flag; nothing is cached, so each
            // read calls the check again.
            var bValue = LS.General.CheckSettingBooleanValue("BetaShowLsAgentAndLsPushInScanningQueue");
            return bValue;
        }
    }

    public bool ShowMoreQueues
    {
        get
        {
            var bValue = LS.General.CheckSettingBooleanValue("BetaShowAlternativeScanMethodsInScanningQueue");
            return bValue;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Check if selected scan server is available for current user.
            var scanServer = LS.General.GetScanServer();
            if (!string.IsNullOrEmpty(scanServer))
            {
                var availableScanServers = LS.General.GetAvailableScanServers();
                if (availableScanServers != null && availableScanServers.Rows.Count >= 0)
                {
                    // Names are compared upper-cased with trailing backslashes trimmed, so "A\B\"
                    // matches "a\b".
                    var availableScanServer = availableScanServers.AsEnumerable()
                        .Select(x => LS.DataRowExtensions.GetColumnValue<string>(x, "Servername", ""))
                        .FirstOrDefault(x => x.ToUpper().TrimEnd('\\') == scanServer.ToUpper().TrimEnd('\\'));

                    if (string.IsNullOrEmpty(availableScanServer))
                    {
                        var url = Request.Path;
                        // Request.Path carries no query string, so the reload drops any
                        // parameters. Response.Redirect(string) ends the response, so nothing
                        // below runs on this request.
                        Response.Redirect(url);
                    }
                }
            }

            Servers = LS.General.GetScanServers();

            // Deletes the scans of the server named in the Servername parameter, stamped with the
            // current UTC time. It then returns before any queue is loaded, leaving every field
            // except Servers unset.
            if (!string.IsNullOrEmpty(LS.General.SQLReq("clearQueue")))
            {
                var conn = LS.General.LogLsSQLReadinFile();
                var myCommand = new SqlCommand("miletra_DeleteScansFromScanServer", conn) { CommandType = System.Data.CommandType.StoredProcedure };
                var Servername = new SqlParameter("@Servername", System.Data.SqlDbType.NVarChar, 200) { Value = LS.General.SQLReq("Servername") };
                var TimeStamp = new SqlParameter("@TimeStamp", System.Data.SqlDbType.DateTime) { Value = System.DateTime.UtcNow };

                myCommand.Parameters.Add(Servername);
                myCommand.Parameters.Add(TimeStamp);

                myCommand.ExecuteNonQuery();
                conn.Close();
                return;
            }

            // Only the part before the first backslash is passed to the queries, so "A\B" becomes
            // "A".
            var scanServerHost = scanServer.Split('\\')[0];
            Ipscanp = LS.General.GetList("miletra_verifyscannerspolling", scanServerHost);
            // Rows with ScanType "4" are counted as IP scans in progress. Windows scanning below
            // counts ScanType "2" the same way.
            Ipscanproc = Ipscanp.AsEnumerable().Count(x => x.Field<string>("ScanType") == "4");

            Windowsscanning = LS.General.GetList("miletra_retrieve_scanning_queue_inprogress", scanServerHost);
            Windowsscanproc = Windowsscanning.AsEnumerable().Count(x => x.Field<string>("ScanType") == "2");

            // LsAgent and LsPush
            LsAgentAndPush = LS.General.GetList("miletra_retrieve_LsAgent_and_LsPush_inprogress");

            // Alternative scans methods
            AlternativeScans = LS.General.GetList("miletra_retrieve_alternative_scanning_queue_inprogress");

            var serverinfoList = LS.General.GetList("miletra_get_scanserver_info", scanServerHost);
            // With no info row, an empty detached row from the same table is used. Serverinfo is
            // therefore never null after a full first load, and its columns read as DBNull.
            Serverinfo = serverinfoList.Rows.Count > 0 ? serverinfoList.Rows[0] : serverinfoList.NewRow();
        }
    }
}
