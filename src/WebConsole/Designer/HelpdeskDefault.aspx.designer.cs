// Control fields of helpdesk/Default.aspx (213) that its generated class (213 ASP/App_Web_nszghith.dll.cs) sets and its
// code-behind (213 Default.aspx.cs) hands to LS.WS.HelpdeskDefault.Load; the designer file that declared them is not in the first commit.
public partial class helpdesk_Default
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl body;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl pageHeader;
    protected global::System.Web.UI.WebControls.RadioButtonList template;
    protected global::System.Web.UI.WebControls.DataList listDiv;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl mainWidgets;
}
