/// <summary>
/// Base for the import page. Page_Load runs CheckRoleRedirect against the HelpdeskConfiguration
/// permission for the current user before rendering.
/// </summary>
public class configuration_TicketTransfer_TicketTransfer : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.HelpdeskConfiguration);
    }
}
