/// <summary>
/// Base for the actions page. Its Page_Load only runs CheckRoleRedirect with the
/// HelpdeskConfiguration permission for the current user.
/// </summary>
public class configuration_TicketTransfer_TicketTransferActions : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.HelpdeskConfiguration);
    }
}
