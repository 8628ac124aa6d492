/*
 * Runs the agent check, passes the form, check boxes, height input, title and ticket table to
 * LS.Widgets.Unresolved.Load by ref, and sets the save button caption. It then walks the returned
 * ticket rows, measuring each slatime against a fixed base date.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Widgets_Unresolved : LS.BaseControl
{
    protected System.Web.UI.HtmlControls.HtmlInputCheckBox initial;

    protected System.Web.UI.HtmlControls.HtmlInputCheckBox resolved;

    protected System.Web.UI.HtmlControls.HtmlInputText slawidgetheight;

    protected System.Web.UI.WebControls.Button save;

    protected System.Web.UI.HtmlControls.HtmlForm WidgetForm;

    public DataTable tickets;

    public string title;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckAgentRedirect();
        LS.Widgets.Unresolved.Load(sender, e, ref WidgetForm, ref initial, ref resolved, ref title, ref tickets, ref slawidgetheight);
        save.Text = LS.Tr.Do("Save Settings");


        foreach (DataRow dr in tickets.Rows)
        {
            TimeSpan difference = (DateTime)dr["slatime"] - DateTime.Parse("1900-01-01 00:00:00.000");
            // The components of a negative TimeSpan are negative, so factor flips them positive: a
            // slatime 1 hour 40 minutes before the base gives -1 and -40, which become 1 and 40.
            int factor = difference.Ticks < 0 ? -1 : 1;
            int days = difference.Days * factor;
            int hours = difference.Hours * factor;
            int minutes = difference.Minutes * factor;
            if (days != 0 || hours != 0 || minutes >= 31)
            {
            }
            else
            {
            }
        }
    }
}
