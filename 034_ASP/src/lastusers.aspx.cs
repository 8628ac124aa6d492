/*
 * After the web access role check, dt holds the table DB.ExecuteObject returns for
 * Web50LastSeenUsers.
 */
using LS;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Lastusers : BaseControl
{
    public DataTable dt;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.LSWebAccess);
        dt = DB.ExecuteObject("Web50LastSeenUsers", true);
    }
}
