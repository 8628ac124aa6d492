/*
 * Code-behind for the time chart widget's settings. The page wraps its form and settings controls
 * in a TimeChartViewModel, then fills the chart type and legend position lists and the checkbox
 * captions. Finally it passes the model to Widgets.TimeChart.Load.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.DataVisualization.Charting;
using LS.Models;
using LS.Repositories;
using LS.Services;
using LS.Services.Abstracts;
using LS.Functions;
using LS.Models.ViewModels.Widgets;

public partial class Widgets_TimeChart : BaseControl
{
	public TimeChartViewModel ViewModel;

	protected void Page_Load(object sender, EventArgs e) {
		// The model holds references to the controls themselves, so Load sees through it the items
		// that are added below.
		ViewModel = new TimeChartViewModel() {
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

		// Each item's text is raw HTML with an icon image, and its label is requested with HTML
		// encoding; the value stays the plain Column or Line.
		charttype.Items.Add(new ListItem("<img src=\"images/chart_column.png\" width=\"16\" height=\"16\" /> " + Tr.Do("Column", Tr.TranslationEncoding.Html), "Column"));
		charttype.Items.Add(new ListItem("<img src=\"images/chart_line.png\" width=\"16\" height=\"16\" /> " + Tr.Do("Line", Tr.TranslationEncoding.Html), "Line"));

		chkAverages.Text = Tr.Do("Show Average Results", Tr.TranslationEncoding.Html);
		chkTotals.Text = Tr.Do("Show Totals", Tr.TranslationEncoding.Html);
		chkShowlegend.Text = Tr.Do("Show legend", Tr.TranslationEncoding.Html);

		// The values are lowercase position names, kept apart from the displayed labels.
		drplegendposition.Items.Add(new ListItem(Tr.Do("Top", Tr.TranslationEncoding.Html), "top"));
		drplegendposition.Items.Add(new ListItem(Tr.Do("Right", Tr.TranslationEncoding.Html), "right"));
		drplegendposition.Items.Add(new ListItem(Tr.Do("Bottom", Tr.TranslationEncoding.Html), "bottom"));
		drplegendposition.Items.Add(new ListItem(Tr.Do("Left", Tr.TranslationEncoding.Html), "left"));

		Widgets.TimeChart.Load(ViewModel);
		save.Text = Tr.Do("Save Settings");
	}
}
