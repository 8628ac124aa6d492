/*
 * Code-behind for the event filter widget's settings. It requires the InventoryReports permission,
 * then passes the form, every input control and each public field by reference to
 * Widgets.Eventfilter.Load, which fills the fields the markup reads.
 */
using System;
using System.Web;
using System.Data;
using System.Xml.Linq;
using LS.Models;
using LS.Repositories;
using LS.Services;
using LS.Services.Abstracts;
using LS.Functions;

public partial class Controls_eventfilter : BaseControl
{
	public DataTable domainroles;
	public XElement filters;
	public string height;
	public DataTable ntlogfiles;
	public DataTable result;
	public DataTable sources;
	public string title;

	protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.InventoryReports);

		Widgets.Eventfilter.Load(sender, e, ref WidgetForm, ref domainroles, ref filters, ref height, ref ntlogfiles, ref result, ref sources, ref title, ref txtdays, ref txttitle, ref txttop, ref txtheight, ref nrFilters);

		save.Text = Tr.Do("Save Settings");
	}
}
