/*
 * Dashboard settings: after the InventoryReports check, Widgets.DashBoard.Load receives by
 * reference the form, the SelectPage control, the pages and reports tables and the alert report
 * refresh value. The save button caption is set afterwards.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI.WebControls;
using LS.Models;
using LS.Repositories;
using LS.Services;
using LS.Services.Abstracts;
using LS.Functions;

public partial class DashBoard : BaseControl
{
    public int AlertReportRefresh;

	public DataTable dspages = new DataTable();
	public DataTable dsreports = new DataTable();

	protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.InventoryReports);
        Widgets.DashBoard.Load(sender, e, ref WidgetForm, ref SelectPage, ref dspages, ref dsreports, ref AlertReportRefresh);
    	save.Text = Tr.Do("Save Settings");
	}
}
