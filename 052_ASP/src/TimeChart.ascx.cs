/*
 * Page_Load gathers the settings controls into a view model, fills the chart-type and
 * legend-position lists with translated items, and then hands the model to a shared time-chart
 * loader before captioning the save button.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;
using LS.Models.ViewModels.Widgets;

public partial class Widgets_TimeChart : LS.BaseControl
{
    public TimeChartViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The model holds references to the control objects themselves, so items and captions
        // added below are visible to the loader through it.
        ViewModel = new TimeChartViewModel
        {
            WidgetForm = WidgetForm,
            ChkShowlegend = chkShowlegend,
            Drplegendposition = drplegendposition,
            Report = report,
            Txtheight = txtheight,
            Charttype = charttype,
            ChkAverages = chkAverages,
            ChkTotals = chkTotals,
            TxtLegendFontSize = txtLegendFontSize,
            TxtAxisFontSize = txtAxisFontSize
        };

        // Item text is an icon img tag plus the translated label; the value stays the untranslated
        // name.
        charttype.Items.Add(new ListItem("<img src=\"images/chart_column.png\" width=\"16\" height=\"16\" /> " + Tr.Do("Column"), "Column"));
        charttype.Items.Add(new ListItem("<img src=\"images/chart_line.png\" width=\"16\" height=\"16\" /> " + Tr.Do("Line"), "Line"));
        chkAverages.Text = Tr.Do("Show Average Results");
        chkTotals.Text = Tr.Do("Show Totals");
        chkShowlegend.Text = Tr.Do("Show legend");

        // Display text is translated but the values stay the fixed lowercase position names.
        drplegendposition.Items.Add(new ListItem(Tr.Do("Top"), "top"));
        drplegendposition.Items.Add(new ListItem(Tr.Do("Right"), "right"));
        drplegendposition.Items.Add(new ListItem(Tr.Do("Bottom"), "bottom"));
        drplegendposition.Items.Add(new ListItem(Tr.Do("Left"), "left"));

        LS.Widgets.TimeChart.Load(ViewModel);
        save.Text = Tr.Do("Save Settings", LS.Tr.TranslationEncoding.None);
    }
}
