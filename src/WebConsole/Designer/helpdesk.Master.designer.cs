// The helpdesk master (162 ASP.helpdesk_helpdesk_master): the control fields its generated class assigns, whose designer file is lost.
public partial class helpdesk_helpdesk
{
    protected global::System.Web.UI.WebControls.ContentPlaceHolder helpdeskhead;
    protected global::System.Web.UI.WebControls.ContentPlaceHolder helpdeskcontent;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl hdmenubar;
}
