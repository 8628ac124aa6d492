/*
 * Reports the database schema state while an upgrade runs. With no action, or action "schema", it
 * reads the schema version into CurrentSchema and, for newer schemas, ServerCurrentlyUpdating, for
 * the page to show. With action "checkready" it writes a comma-separated status line instead. Any
 * other action value does nothing.
 */
using System;
using System.Data;
using Miletra.AssetType;
using Miletra.Utilities.ErrorHandling;
using LS;
using LS.Controllers;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;

public partial class UpgradeInProgress : NoViewStatePage
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    public string ServerCurrentlyUpdating = "";

    public int CurrentSchema;

	protected void Page_Load(object sender, EventArgs e)
	{
        if (String.IsNullOrEmpty(Request["action"]) || Request["action"].ToLower() == "schema")
        {
            var result = new DataTable();

            var cachedSchema = "";
            try
            {
                cachedSchema = (string)CacheController.GetFromCache(LS.Enums.CacheItem.Schema);

                result = DB.ExecuteDataset("select schemaversion from tsysconfig");
            }
            catch (Exception ex)
            {
                // n stays 0 unless the error is a SqlException and the IsSqlServer flag is true.
                // The empty catch also covers a missing flag, because unboxing null throws.
                int n = 0;
                try
                {
                    // note: this is expected behaviour if no connection yet
                    if ((bool)HttpContext.Current.Application["IsSqlServer"])
                    {
                        var sqlException = ex as SqlException;
                        if (sqlException != null)
                            n = sqlException.Number;
                    }
                }
                catch
                {
                }
                // These error numbers are always rethrown. Any other error is rethrown only when
                // no schema is cached, after clearing the IsSqlServer flag. With a cached schema
                // the error is dropped, result stays empty and CurrentSchema becomes -1.
                if (n == 18456 || n == -1 || n == 25104 || n == 25017 || n == 25046 || n == 4060 || n == 25009 || n == 25118)
                {
                    throw;
                }
                else
                {
                    if (String.IsNullOrEmpty(cachedSchema))
                    {
                        HttpContext.Current.Application["IsSqlServer"] = false; 
                        throw;
                    }
                }
            }

            if (result.Rows.Count > 0 && result.Columns.Contains("schemaversion") && result.Rows[0]["schemaversion"] != null)
            {
                CurrentSchema = (int)result.Rows[0]["schemaversion"];
                // ServerCurrentlyUpdating is read only above schema 133; at or below that it stays
                // empty.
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
            // Fills CurrentSchema by reference; because of &&, ServiceReady is not called when the
            // schema is out of date.
            var schemaUpToDate = General.SchemaVersionUpToDate(ref CurrentSchema);
            var ready = schemaUpToDate && General.ServiceReady();

            if (CurrentSchema > 133)
            {
                ServerCurrentlyUpdating = DB.ExecuteScalar("SELECT TOP 1 ServerCurrentlyUpdating FROM tsysconfig").ToString();
            }
            
            var applicationStarted = Application["ApplicatonStarted"] != null;

            // Example output: "True,False,True,140,SERVER01", with the server name HTML-encoded.
            Response.Write(schemaUpToDate + "," + ready + "," + applicationStarted + "," + CurrentSchema + "," + HttpUtility.HtmlEncode(ServerCurrentlyUpdating));
        }
	}
}
