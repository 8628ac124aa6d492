/*
 * Code-behind for the one-report widget's settings. Users who lack InventoryReports and are not
 * agents are sent to the no-access page. Widgets.OneReport.Load then receives by reference the
 * form, the report picker, the height and top inputs and the public result fields.
 */
using System;
using System.Web;
using System.Data;
using LS.Functions;
using LS.Models;
using LS.Repositories;
using LS.Services;
using LS.Services.Abstracts;

public partial class Controls_onereport : BaseControl
{
	public int count;
	public DataTable dschanges;
	public string errormessage = "";
	public bool hasassetid;
	public bool hasthestate;
	public string height;
	public DataTable result;
	public string title;
	public int top;

	protected void Page_Load(object sender, EventArgs e)
    {
        // Response.Redirect ends the request here by default, so Load below runs only for
        // permitted users.
        if (!User.Current().IsInRole(Enums.Permission.InventoryReports) && !User.Current().IsAgent())
        {
            Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + WebUser.GetPermissionDescription(Enums.Permission.InventoryReports) + "%20or%20Agent%20Permissions");
        }

		Widgets.OneReport.Load(sender, e, ref WidgetForm, ref count, ref dschanges, ref errormessage, ref hasassetid, ref hasthestate, ref height, ref result, ref title, ref report, ref txtheight, ref txtTop, ref top);

		save.Text = Tr.Do("Save Settings");
	}
}
