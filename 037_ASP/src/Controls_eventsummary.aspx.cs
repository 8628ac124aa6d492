/*
 * Code-behind for the event summary widget's settings. After the InventoryReports check,
 * Widgets.EventSummary.Load receives by reference the form, the days, domain and domain role
 * fields and their input controls, and writes the values the markup renders, including
 * displaydomainrole, which starts empty.
 */
using System;
using System.Web;
using System.Data;
using LS;
using LS.Models;
using Enums = LS.Enums; // the page's App_Code imports are lost
using Widgets = LS.Widgets;
using LS.Repositories;
using LS.Services;
using LS.Services.Abstracts;
using LS.Functions;

public partial class Controls_eventsummary : BaseControl
{
	public int dayss;
	public string domain;
	public string displaydomainrole = "";
	public DataTable result;
	public int thedomainrole;

	protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.InventoryReports);
		Widgets.EventSummary.Load(sender, e, ref WidgetForm, ref dayss, ref displaydomainrole, ref domain, ref result, ref thedomainrole, ref txtdomain, ref days, ref domainrole, ref txtLegendFontSize);

		save.Text = Tr.Do("Save Settings");
	}
}
