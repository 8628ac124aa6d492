/*
 * Loads a helpdesk report widget. It translates the save button, runs the agent check, then passes
 * its fields and several form controls by ref to LS.Widgets.HelpdeskReport.Load, which can replace
 * any of them.
 */
using System;
using System.Web;
using System.Data;

public partial class Widgets_HelpdeskReport : LS.BaseControl, System.Web.SessionState.IRequiresSessionState
{
    public string title;
    public int top;
    public string height;
    public int count;
    public DataTable result;
    public bool hasthestate;
    public bool hasassetid;
    public DataTable dschanges;
    /// <summary>
    /// Starts as an empty string, so it is not null even if Load never assigns it.
    /// </summary>
    public string errormessage = "";


        protected void Page_Load(object sender, EventArgs e)
        {
            save.Text = LS.Tr.Do("Save Settings"); // Translate title

            LS.User user = LS.User.Current();
            user.CheckAgentRedirect();

            LS.Widgets.HelpdeskReport.Load(sender, e, ref WidgetForm, ref count, ref dschanges, ref errormessage, ref hasassetid, ref hasthestate, ref height, ref result, ref title, ref report, ref txtheight, ref txtTop, ref top); 
        }
}
