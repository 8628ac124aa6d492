/*
 * Runs the agent check, sets the save button caption and fills the type drop-down. It then passes
 * the form, the drop-downs and the data, year and title fields to LS.Widgets.MonthlyTickets.Load
 * by ref.
 */
using LS;
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Widgets_MonthlyTickets : BaseControl
{
    protected DropDownList monthwidgettype;

    protected DropDownList monthwidgetyear;

    protected Button save;

    protected HtmlForm WidgetForm;

    public DataTable data = new DataTable();

    public int minyear = 2014;

    public int year = DateTime.Now.Year;

    public string title = "";

    public string elementtype = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckAgentRedirect();
        save.Text = LS.Tr.Do("Save Settings");
        // The three options, with values 2, 3 and 4, are added before Load runs, so they already
        // exist when the drop-down is handed to it.
        monthwidgettype.Items.Add(new ListItem(LS.Tr.Do("Ticket Priority"), "2"));
        monthwidgettype.Items.Add(new ListItem(LS.Tr.Do("Ticket Type"), "3"));
        monthwidgettype.Items.Add(new ListItem(LS.Tr.Do("Ticket Source"), "4"));
        LS.Widgets.MonthlyTickets.Load(sender, e, ref WidgetForm, ref data, ref minyear, ref year, ref title, ref monthwidgettype, ref monthwidgetyear, ref elementtype);
    }
}
