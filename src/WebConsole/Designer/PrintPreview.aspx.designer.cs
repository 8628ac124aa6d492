// helpdesk/PrintPreview.aspx (162 ASP.helpdesk_printpreview_aspx): the form its generated class assigns, whose designer file is lost.
public partial class helpdesk_PrintPreview
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
