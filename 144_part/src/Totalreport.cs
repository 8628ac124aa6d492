/*
 * A page that requires TotalView access and then hands the request to LS.WS.TotalReport.Load. The
 * using aliases map the MySqlConnection, MySqlDataAdapter, MySqlCommand and MySqlParameter names
 * onto the System.Data.SqlClient types, so code in this file using those names gets SQL Server
 * classes.
 */
using System;
using System.Security.Cryptography;
using System.Web.UI.WebControls;
using LS;
using LS.Enums;
using LS.UserPreferences;
using LS.WS.Exclude;
using LS.WS.Totalview;
using MySql.Data.MySqlClient;
using MySqlConnection = System.Data.SqlClient.SqlConnection;
using MySqlDataAdapter = System.Data.SqlClient.SqlDataAdapter;
using MySqlCommand = System.Data.SqlClient.SqlCommand;
using MySqlParameter = System.Data.SqlClient.SqlParameter;

[global::System.Serializable]
public class Totalreport : global::LS.NoViewStatePage, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.SessionState.IReadOnlySessionState
{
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
        // The permission check runs before Load, so the report is built only after it returns.
        global::LS.User.Current().CheckRoleRedirect(global::LS.Enums.Permission.TotalView_has_access);
        global::LS.WS.TotalReport.Load(sender, e);
    }
}
