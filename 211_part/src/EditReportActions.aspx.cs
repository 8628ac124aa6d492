/*
 * Delegates all page-load work to LS.WS.EditReportActions.Load, with session state enabled.
 */
using System.Web.SessionState;

public partial class Report_EditReportActions : LS.NoViewStatePage, IRequiresSessionState
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        LS.WS.EditReportActions.Load(sender, e);
    }
}
