// helpdesk/HelpdeskActions2.aspx (162 ASP.helpdesk_helpdeskactions2_aspx): the forms its generated class assigns, whose designer file is lost.
public partial class helpdesk_HelpdeskActions2
{
    protected global::System.Web.UI.HtmlControls.HtmlForm mergefrm;
    protected global::System.Web.UI.HtmlControls.HtmlForm frmmergetickets;
    protected global::System.Web.UI.HtmlControls.HtmlForm customticketsfilterfrm;
}
