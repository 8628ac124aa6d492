// The control fields of Widgets/vCenterOverview.aspx (037's markup) that its lost designer file declared.
public partial class Widgets_vCenterOverview
{
    protected global::System.Web.UI.HtmlControls.HtmlForm WidgetForm;
    protected global::System.Web.UI.WebControls.Button save;
}
