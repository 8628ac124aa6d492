/*
 * Lets through users with the web access role or agent status and redirects the rest to the
 * no-access page, then passes the form, the report drop-down, the text boxes and all public result
 * fields to LS.Widgets.OneReport.Load by ref, and sets the save button caption afterwards.
 */
using LS;
using LS.Enums;
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Controls_onereport : BaseControl
{
    /// <summary>
    /// Starts as an empty string rather than null, so it already has a value when handed to Load by
    /// ref.
    /// </summary>
    public string errormessage = "";

    public int count;

    public DataTable dschanges;

    public bool hasassetid;

    public bool hasthestate;

    public string height;

    public DataTable result;

    public string title;

    public int top;

    protected DropDownList report;

    protected TextBox txtheight;

    protected TextBox txtTop;

    protected Button save;

    protected HtmlForm WidgetForm;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!User.Current().IsInRole(Permission.LSWebAccess) && !User.Current().IsAgent())
        {
            Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + LS.Models.WebUser.GetPermissionDescription(Permission.LSWebAccess ) + "%20or%20Agent%20Permissions");
        }
        LS.Widgets.OneReport.Load(sender, e, ref WidgetForm, ref count, ref dschanges, ref errormessage, ref hasassetid, ref hasthestate, ref height, ref result, ref title, ref report, ref txtheight, ref txtTop, ref top);
        save.Text = LS.Tr.Do("Save Settings");
    }
}
