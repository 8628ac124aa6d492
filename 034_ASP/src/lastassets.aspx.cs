/*
 * After the web access role check, dt holds the table DB.ExecuteObject returns for
 * Web50LastSeenAssets, replacing the empty table it starts with.
 */
using LS;
using LS.Enums;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using LS.Models;


public partial class LastAssets : BaseControl
{
    public DataTable dt = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.LSWebAccess);
        dt = DB.ExecuteObject("Web50LastSeenAssets", true);
    }
}
