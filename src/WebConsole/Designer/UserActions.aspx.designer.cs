// UserActions.aspx (215 UserActions.2) reads the session (the user's dark mode, the upload form's CSRF token, the logout): the page
// class has to ask for session state (its generated counterpart is lost).
public partial class UserActions : System.Web.SessionState.IRequiresSessionState
{
}
