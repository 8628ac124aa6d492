/*
 * Renders a time-chart page: sets the thread's culture, then fills one view model from request
 * parameters and, only when those pass, from data.
 */
using System;
using System.Web.UI;
using LS;
using LS.Enums;
using LS.WS;
using static System.String;

public partial class Widgets_TimeChart : Page
{
    public WidgetTimeChart.TimeChartViewModel ViewModel { get; } = new WidgetTimeChart.TimeChartViewModel();
    public string TabControlID { get; set; }
    
    protected override void InitializeCulture()
    {
        // Both cultures are set before page processing, so parsing and formatting use
        // LSCulture.CI.
        System.Threading.Thread.CurrentThread.CurrentCulture = LSCulture.CI;
        System.Threading.Thread.CurrentThread.CurrentUICulture = LSCulture.CI;
        base.InitializeCulture();
    }

    protected void Page_Load(object sender, EventArgs experimental)
    {
        // ProcessData runs only if ProcessParams returns true.
        if (WidgetTimeChart.ProcessParams(ViewModel))
            WidgetTimeChart.ProcessData(ViewModel);
    }
}
