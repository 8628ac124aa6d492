/*
 * Last-seen users widget: after the InventoryReports check, dt holds the DataTable that
 * DB.ExecuteObject returns for Web50LastSeenUsers, and the markup renders it.
 */
using System;
using System.Web;
using System.Data;
using LS;
using LS.Models;
using Enums = LS.Enums; // the page's App_Code imports are lost
using LS.Repositories;
using LS.Services;
using LS.Services.Abstracts;

public partial class Lastusers : BaseControl
{
    public DataTable dt;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.InventoryReports);

        dt = DB.ExecuteObject("Web50LastSeenUsers");
    }
}
