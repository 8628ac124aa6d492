/*
 * Builds the agent tracker widget on each load. It first runs the current user's agent redirect
 * check, then packs the page's form controls into a view model and hands it to AgentTracker.Load,
 * and finally sets the translated captions.
 */
using System;
using LS;
using LS.Models;
using LS.Widgets;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Models.ViewModels.Widgets;

public partial class Widgets_AgentTracker : BaseControl
{
    /// <summary>
    /// Holds references to the live controls rather than copies of their values, so whatever
    /// AgentTracker.Load writes into them shows up on the page; it is rebuilt on every load.
    /// </summary>
    public AgentTrackerViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckAgentRedirect();

        ViewModel = new AgentTrackerViewModel
        {
            WidgetForm = WidgetForm,
            SelectTeams = Selectteams,
            SelectAgent = selectagent,
            SelectAgent2 = selectagent2,
            SelectReport = selectreport,
            ChartType = charttype,
            ChkDatatable = chkdatatable,
            ChkShowlegend = chkShowlegend,
            Drplegendposition = drplegendposition,
            Txtrange1 = txtrange1,
            Txtrange2 = txtrange2,
            Chkagentdata = chkagentdata,
            Rangeselect = rangeselect,
            RangeTypeAT1 = rangeTypeAT1,
            RangeTypeAT2 = rangeTypeAT2,
        };

        AgentTracker.Load(ViewModel);

        save.Text = Tr.Do("Save Settings");
        // The checkbox captions ask for Html encoding, while the save button caption uses the
        // default encoding.
        chkdatatable.Text = Tr.Do("Show data table", Tr.TranslationEncoding.Html);
        chkShowlegend.Text = Tr.Do("Show legend", Tr.TranslationEncoding.Html);
        chkagentdata.Text = Tr.Do("Show agent data", Tr.TranslationEncoding.Html);
    }
}
