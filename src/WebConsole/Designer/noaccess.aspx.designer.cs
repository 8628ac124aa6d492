// noaccess.aspx (108 noaccess_aspx) shows the signed-in user and whether he may go back to the start page, which it
// reads from the session: the page class has to ask for session state (its generated counterpart is lost).
public partial class noaccess_aspx : System.Web.SessionState.IRequiresSessionState
{
}
