// The ticket content actions' load is lost: only 174's code-behind fragment (renderCustomField) is served. This part answers the
// ticket content page's colour pickers, which its generated class posts here (with the session, where the signed-in user is), and
// the posts of the page's config tables (LS.WS.TicketContent.TableActions).
using System;
using LS;
using LS.Enums;

public partial class configuration_TicketContent_TicketContentActions : System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.HelpdeskConfiguration);
        LS.WS.TicketContent.SaveColor(Request);
        LS.WS.TicketContent.TableActions(Request);
    }
}
