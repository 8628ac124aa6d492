// The control fields of Widgets/AzureOverview.aspx (its view is lost; the markup is written for 037's code-behind).
public partial class Widgets_AzureOverview
{
    protected global::System.Web.UI.HtmlControls.HtmlForm widgetForm;
}
