// Control fields of Default.aspx (189) that its code-behind (189 default.aspx.cs) uses; the designer file that
// declared them is not in the first commit.
public partial class ViewPage
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl body;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl pageHeader;
    protected global::System.Web.UI.WebControls.RadioButtonList template;
    protected global::System.Web.UI.WebControls.DataList listDiv;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl mainWidgets;
}
