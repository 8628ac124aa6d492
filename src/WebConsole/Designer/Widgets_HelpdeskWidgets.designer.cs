// WR-5: control fields of the helpdesk widgets that their generated classes (052 widgets_tickets_aspx, widgets_followup_aspx)
// assign and their code-behinds (052 Tickets.ascx.cs, Followup.ascx.cs) do not declare (the designer files are lost).
public partial class Widgets_Tickets
{
    protected global::System.Web.UI.WebControls.Button save;
    protected global::System.Web.UI.HtmlControls.HtmlForm WidgetForm;
}

public partial class Widgets_FollowUp
{
    protected global::System.Web.UI.WebControls.Button save;
    protected global::System.Web.UI.HtmlControls.HtmlForm WidgetForm;
}

// the state summary widget's controls, which its generated class (071 widgets_statesummary.aspx.cs) creates in
// FrameworkInitialize and its code-behind (071 Widgets_StateSummary.cs) hands to the loader
public partial class Widgets_StateSummary
{
    protected global::System.Web.UI.WebControls.DropDownList report;
    protected global::System.Web.UI.WebControls.Button save;
    protected global::System.Web.UI.WebControls.HiddenField excludestates;
    protected global::System.Web.UI.HtmlControls.HtmlForm WidgetForm;
}

// the helpdesk report widget's controls, which its generated class (037 HelpdeskReport.aspx.cs) assigns and its code-behind
// (071 Widgets_HelpdeskReport.cs) hands to the loader
public partial class Widgets_HelpdeskReport
{
    protected global::System.Web.UI.WebControls.DropDownList report;
    protected global::System.Web.UI.WebControls.TextBox txtheight;
    protected global::System.Web.UI.WebControls.TextBox txtTop;
    protected global::System.Web.UI.WebControls.Button save;
    protected global::System.Web.UI.HtmlControls.HtmlForm WidgetForm;
}
