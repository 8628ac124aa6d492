/*
 * Loads a state summary widget. After the agent check and translating the save button, it passes
 * its tables, title, state string and the report and excludestates controls by ref to
 * LS.Widgets.StateSummary.Load.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI.WebControls;

public partial class Widgets_StateSummary : LS.BaseControl, System.Web.SessionState.IRequiresSessionState
{
    public string title;
    public DataTable result;

    public DataTable states;
    public DataTable allstates;
    public string statesstr;

    protected void Page_Load(object sender, EventArgs e)
    {

        LS.User user = LS.User.Current();
        user.CheckAgentRedirect();

        save.Text = LS.Tr.Do("Save Settings"); // Translate title
        LS.Widgets.StateSummary.Load(sender, e, ref WidgetForm, ref result, ref title, ref report, ref states, ref excludestates, ref allstates, ref statesstr);
    }

}
