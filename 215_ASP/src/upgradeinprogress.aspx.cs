/*
 * Reports the database schema state for an upgrade screen. With no action or action=schema, it
 * reads schemaversion from tsysconfig into CurrentSchema (-1 when no row is read), and reads
 * ServerCurrentlyUpdating when the version is above 133. With action=checkready, it writes one
 * comma-separated line: up-to-date flag, service-ready flag, application-started flag, schema
 * version, compatibility level and the HTML-encoded updating server name, with booleans printed as
 * True or False.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;

public partial class UpgradeInProgress : LS.NoViewStatePage
{
    protected HtmlForm form1;
    public int CurrentSchema;
    public int CompatibilityLevel;
    public string ServerCurrentlyUpdating = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        CompatibilityLevel = DB.GetCompatibilityLevel();

        if (string.IsNullOrEmpty(Request["action"]) || Request["action"].ToLower() == "schema")
        {
            DataTable dt = new DataTable();
            string lastCheckedSchema = "";

            try
            {

                lastCheckedSchema = (string)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.SchemaUpToDate);

                dt = DB.ExecuteDataset("select schemaversion from tsysconfig");
            }
            catch (Exception ee)
            {
                // sqlErrorCode stays 0 unless the application is flagged as SQL Server and the
                // exception is a SqlException; any error while reading the flag is swallowed,
                // leaving 0.
                int sqlErrorCode = 0;
                try
                {
                    if ((bool)(HttpContext.Current.Application["IsSqlServer"]))
                    {
                        System.Data.SqlClient.SqlException exc = ee as System.Data.SqlClient.SqlException;
                        if (exc != null)
                        {
                            sqlErrorCode = exc.Number;

                        }
                    }
                }
                catch { }



                // if it is db issue then throw execption
                if (sqlErrorCode == 18456 || sqlErrorCode == -1 || sqlErrorCode == 4060) throw;
                // For other errors, the exception is rethrown only when no cached schema value was
                // read, and IsSqlServer is then set to false first. When a cached value exists, dt
                // stays the empty table, so CurrentSchema becomes -1 below.
                if (string.IsNullOrEmpty(lastCheckedSchema))
                {
                    HttpContext.Current.Application["IsSqlServer"] = false;
                    throw;
                }
            }

            if (dt.Rows.Count > 0 && dt.Columns.Contains("schemaversion") && dt.Rows[0]["schemaversion"] != null)
            {
                CurrentSchema = (int)dt.Rows[0]["schemaversion"];

                if (CurrentSchema > 133)
                {
                    ServerCurrentlyUpdating = DB.ExecuteScalar("SELECT TOP 1 ServerCurrentlyUpdating FROM tsysconfig").ToString();
                }
            }
            else
            {
                CurrentSchema = -1;
            }
        }
        else if (Request["action"].ToLower() == "checkready")
        {

            bool upToDate = General.SchemaVersionUpToDate(out CurrentSchema);
            // The service is checked only when the schema is up to date, so serviceReady is false
            // whenever upToDate is false.
            bool serviceReady = upToDate && General.ServiceReady();

            if (CurrentSchema > 133)
            {
                ServerCurrentlyUpdating = DB.ExecuteScalar("SELECT TOP 1 ServerCurrentlyUpdating FROM tsysconfig").ToString();
            }

            bool appStarted = (Application["ApplicatonStarted"] != null);

            // set value
            Response.Write(upToDate + "," + serviceReady + "," + appStarted + "," + CurrentSchema + "," +
                           CompatibilityLevel  + "," + HttpUtility.HtmlEncode(ServerCurrentlyUpdating));
        }
    }
}
