// Control fields of Widgets/Iframe.aspx that its generated class (071 ASP.widgets_iframe_aspx) assigns and no copy of
// the code-behind declares (its designer file is lost).
public partial class Widgets_Site
{
    protected global::System.Web.UI.WebControls.Button save;
    protected global::System.Web.UI.HtmlControls.HtmlForm WidgetForm;
}
