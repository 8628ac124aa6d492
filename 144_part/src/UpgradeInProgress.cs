/*
 * A status page used during a database upgrade. With no action, or with action=schema, it reads
 * the schema version from tsysconfig into public fields for the markup. For versions above 133 it
 * also reads ServerCurrentlyUpdating. With action=checkready it writes a comma-separated line of
 * readiness flags, the schema number and the updating server instead.
 */
using System;
using System.Data;
using System.Web;

[global::System.Serializable]
public class UpgradeInProgress : global::LS.NoViewStatePage, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.SessionState.IReadOnlySessionState
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// Set to -1 when tsysconfig yields no row. That includes the case where the query failed but a
    /// cached server version let the error pass.
    /// </summary>
    public global::System.Int32 CurrentSchema;

    public global::System.String ServerCurrentlyUpdating = "";

    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (global::System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return (global::ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(global::System.Object sender, global::System.EventArgs e)
    {
        if (string.IsNullOrEmpty(Request["action"]) || Request["action"].ToLower() == "schema")
        {
            DataTable schemaTable = new DataTable();
            string cachedValue = "";
            try
            {
                // The cache is read before the query so that, if the query fails, cachedValue
                // shows whether a server version was already cached.
                cachedValue = (string)global::LS.Controllers.CacheController.GetFromCache(global::LS.Enums.CacheItem.SqlServerVersion);
                schemaTable = global::LS.DB.ExecuteDataset("select schemaversion from tsysconfig");
            }
            catch (Exception ex)
            {
                int errorNumber = 0;
                try
                {
                    // If IsSqlServer is missing or is not a bool, the inner catch swallows the
                    // cast error and errorNumber stays 0.
                    if ((bool)HttpContext.Current.Application["IsSqlServer"])
                    {
                        var sqlException = ex as global::System.Data.SqlClient.SqlException;
                        if (sqlException != null)
                        {
                            errorNumber = sqlException.Number;
                        }
                    }
                }
                catch
                {
                }

                // These SQL error numbers always propagate, whether or not a cached version
                // exists.
                if (errorNumber == 18456 || errorNumber == -1 || errorNumber == 25104 || errorNumber == 25017 || errorNumber == 25046 || errorNumber == 4060 || errorNumber == 25009 || errorNumber == 25118)
                {
                    throw;
                }

                // With no cached server version, the application is marked as not on SQL Server
                // and the error is rethrown.
                if (string.IsNullOrEmpty(cachedValue))
                {
                    HttpContext.Current.Application["IsSqlServer"] = false;
                    throw;
                }
            }

            // Reached both after a successful query and after a swallowed error. In the latter
            // case the table is empty, and the else branch sets -1.
            if (schemaTable.Rows.Count > 0 && schemaTable.Columns.Contains("schemaversion") && schemaTable.Rows[0]["schemaversion"] != null)
            {
                // This is a direct cast, so the column must hold a boxed Int32.
                CurrentSchema = (int)schemaTable.Rows[0]["schemaversion"];
                if (CurrentSchema > 133)
                {
                    ServerCurrentlyUpdating = global::LS.DB.ExecuteScalar("SELECT TOP 1 ServerCurrentlyUpdating FROM tsysconfig").ToString();
                    return;
                }
            }
            else
            {
                CurrentSchema = -1;
                return;
            }
        }
        else if (Request["action"].ToLower() == "checkready")
        {
            // SchemaVersionUpToDate fills CurrentSchema through ref, and ServiceReady is only
            // called when the schema is up to date.
            bool schemaUpToDate = global::LS.General.SchemaVersionUpToDate(ref CurrentSchema);
            bool serviceReady = schemaUpToDate && global::LS.General.ServiceReady();
            if (CurrentSchema > 133)
            {
                ServerCurrentlyUpdating = global::LS.DB.ExecuteScalar("SELECT TOP 1 ServerCurrentlyUpdating FROM tsysconfig").ToString();
            }
            bool applicationStarted = Application["ApplicatonStarted"] != null;
            // Example output: "True,False,True,140,SERVER1". Only the server name is HTML-encoded.
            Response.Write(schemaUpToDate.ToString() + "," + serviceReady.ToString() + "," + applicationStarted.ToString() + "," + CurrentSchema.ToString() + "," + HttpUtility.HtmlEncode(ServerCurrentlyUpdating));
        }
    }
}
