/*
 * Code-behind for the helpdesk report widget's settings, declared as Widgets_HelpdeskReport. It
 * sets the save button caption, runs the agent redirect check, then lets
 * Widgets.HelpdeskReport.Load fill the public fields from the form, report, height and top
 * controls passed by reference.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI.DataVisualization.Charting;
using LS.Models;
using LS.Repositories;
using LS.Services;
using LS.Services.Abstracts;
using LS.Functions;

public partial class Widgets_HelpdeskReport : BaseControl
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
		save.Text = Tr.Do("Save Settings");

        User.Current().CheckAgentRedirect();

		Widgets.HelpdeskReport.Load(sender, e, ref WidgetForm, ref count, ref dschanges, ref errormessage, ref hasassetid, ref hasthestate, ref height, ref result, ref title, ref report, ref txtheight, ref txtTop, ref top);
	}
}
