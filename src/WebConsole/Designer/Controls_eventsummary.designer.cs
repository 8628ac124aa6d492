// The control fields of Widgets/eventsummary.aspx (037's markup) that its lost designer file declared.
public partial class Controls_eventsummary
{
    protected global::System.Web.UI.HtmlControls.HtmlForm WidgetForm;
    protected global::System.Web.UI.WebControls.TextBox txtdomain;
    protected global::System.Web.UI.WebControls.DropDownList domainrole;
    protected global::System.Web.UI.WebControls.TextBox days;
    protected global::System.Web.UI.WebControls.TextBox txtLegendFontSize;
    protected global::System.Web.UI.WebControls.Button save;
}
