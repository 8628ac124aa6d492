/*
 * All-reports widget: users who lack InventoryReports and are not agents are redirected to the
 * no-access page. Otherwise Widgets.AllReports.Load may replace, through its ref parameters, the
 * defaults of height 150, an empty reports table and empty set to true.
 */
using System;
using System.Web;
using System.Data;
using LS.Models;
using LS.Repositories;
using LS.Services;
using LS.Services.Abstracts;
using LS.Functions;

public partial class Widgets_AllReports : BaseControl
{
    public DataTable reports = new DataTable();
    public int height = 150;
    public Boolean empty = true;

    protected void Page_Load(object sender, EventArgs e) {
        if (!User.Current().IsInRole(Enums.Permission.InventoryReports) && !User.Current().IsAgent())
        {
            Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + WebUser.GetPermissionDescription(Enums.Permission.InventoryReports) + "%20or%20Agent%20Permissions");
        }

        Widgets.AllReports.Load(sender, e, ref WidgetForm, ref height, ref reports, ref empty);
        save.Text = Tr.Do("Save Settings");
    }
}
