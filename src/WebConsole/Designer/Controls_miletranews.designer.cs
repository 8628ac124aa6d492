// WR-5: the form of Widgets/Miletranews.aspx that its generated class (052 ASP.widgets_miletranews_aspx) assigns and the
// code-behind (052 miletranews.ascx.cs) does not declare (its designer file is lost).
public partial class Controls_miletranews
{
    protected global::System.Web.UI.HtmlControls.HtmlForm WidgetForm;
}
