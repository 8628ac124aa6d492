/*
 * Gathers database server details into public fields. It first checks two permissions and sends
 * headers that stop caching, then runs queries through DB. The version, server name, space used,
 * log-shrink setting and default-password check run only when the application flag IsSqlServer is
 * true. The schema version and asset count are read for either database type.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using LS.CustomControls;
using Miletra.FeatureToggles;

public class Configuration_DatabaseServer_Default : NoViewStatePage, IRequiresSessionState
{
    public DataTable Dsname;
    public DataTable Dsspace;
    public DataTable Dssql;
    public Dictionary<string, long> Size;
    public int Schemaversion;
    public int TotalAssets;
    public bool DefaultPassword = false;
    public bool ShrinkLog;

    /// <summary>
    /// Hides the base Profile with a typed view; the cast assumes the context profile is a
    /// DefaultProfile.
    /// </summary>
    protected new DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Both permissions are checked before any query runs.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.SQLQuery);
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.UseMiletraSqlDatabase);

        // These three settings together tell browsers and proxies not to cache, so each load shows
        // fresh figures.
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        if ((bool)Application["IsSqlServer"])
        {
            //get db server
            Dssql = DB.ExecuteDataset("select @@version as theversion");
            Dsname = DB.ExecuteDataset("select SERVERPROPERTY('ServerName') as name");
            Dsspace = DB.ExecuteDataset("execute sp_spaceused");
            // The stored flag is inverted: ShrinkLog is true when DoNotShrinkLogFiles is false,
            // and the cast assumes a non-null bit value.
            ShrinkLog = !(bool)DB.ExecuteScalar("SELECT DoNotShrinkLogFiles FROM tsysConfig");
        }

        //get db
        Schemaversion = (int)DB.ExecuteScalar("SELECT Schemaversion FROM Tsysconfig");
        // COUNT returns an int, which matches the unboxing cast.
        TotalAssets = (int)DB.ExecuteScalar("SELECT Count(AssetID) FROM tblAssets");

        if ((bool)Application["IsSqlServer"])
        {
            try
            {
                // A malformed connection string throws here; the empty catch below swallows it and
                // leaves DefaultPassword false.
                SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(Application["connectionstring"].ToString());

                // The two literals differ only in the case of the first letter, so either spelling
                // sets the flag.
                if (connectionStringBuilder.Password == "mysecretpassword0*" || connectionStringBuilder.Password == "Mysecretpassword0*")
                {
                    DefaultPassword = true;
                }
            }
            catch (Exception) { }
        }

    }
}
