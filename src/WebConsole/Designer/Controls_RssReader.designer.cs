// WR-5: control fields of Widgets/RSS.aspx that its generated class (071 ASP.widgets_rss_aspx) assigns and no copy of
// the code-behind (071 Controls_RssReader.cs) declares (its designer file is lost).
public partial class Controls_RssReader
{
    protected global::System.Web.UI.WebControls.TextBox FeedUrl;
    protected global::System.Web.UI.WebControls.DropDownList FeedCount;
    protected global::System.Web.UI.WebControls.TextBox refresh;
    protected global::System.Web.UI.WebControls.DropDownList layout;
    protected global::System.Web.UI.WebControls.Button save;
    protected global::System.Web.UI.HtmlControls.HtmlForm WidgetForm;
}
