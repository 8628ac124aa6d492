/*
 * Page_Load checks access, then passes every gauge field, plus the hidden field and widget id, by
 * reference to a shared gauge loader before captioning the save button.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;

public partial class Widget_Gauge : LS.BaseControl
{
    public double angle;
    public double angleChartTwo;
    public int assigned;
    public int intime;
    public double overtime;
    public double unassigned;
    public ArrayList allGauges;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before loading, so the loader is reached only when this call returns normally.
        User.Current().CheckAgentRedirect();
        LS.Widgets.Gauges.Load(sender, e, ref WidgetForm, ref angle, ref angleChartTwo, ref assigned, ref intime, ref overtime, ref unassigned, ref allGauges, ref hfShowGauges, ref widgetId);
        save.Text = Tr.Do("Save Settings", LS.Tr.TranslationEncoding.None);
    }
}
