/*
 * Shows a chart widget's settings form after an access check. It collects the form and its
 * settings controls into a ChartViewModel and hands that to Widgets.Chart.Load; the view model
 * stays in a public field after the load.
 */
using System.Web;
using System.Web.SessionState;
using System;
using LS;
using LS.Models;
using LS.Models.ViewModels.Widgets;

public partial class Controls_chart : BaseControl , IRequiresSessionState
{
    public ChartViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();
        // Check if user is allowed to see this report and chart
        if (!User.Current().IsInRole(Enums.Permission.SeeReports) && !User.Current().IsAgent())
        {
            Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + WebUser.GetPermissionDescription(Enums.Permission.SeeReports) + "%20or%20Agent%20Permissions");
        }
        // The view model holds references to this control's own controls, so anything
        // Widgets.Chart.Load sets on them shows on this control.
        ViewModel = new ChartViewModel
        {
            WidgetForm = WidgetForm,
            Chkdatatable = chkdatatable,
            ChkShowlegend = chkShowlegend,
            Drplegendposition = drplegendposition,
            Report = report,
            Txtheight = txtheight,
            Charttype = charttype,
            Tabledata = tabledata,
            Txtshowtop = txtshowtop,
            TxtLegendFontSize = txtLegendFontSize,
            TxtAxisFontSize = txtAxisFontSize
        };
        Widgets.Chart.Load(ViewModel);
        save.Text = LS.Tr.Do("Save Settings"); // Translate title
    }
}
