// UserActions.aspx (215 UserActions.2) reads the session (the user's dark mode, the upload form's CSRF token, the logout): the page
// class has to ask for session state (its generated counterpart is lost). Its load is 215's code-behind's (UserActions.aspx.cs, on
// another base class): the saves of LS.WS.UserActions, which check the permission of each page's Save link (the code-behind's
// Webedit is in no permission list).
public partial class UserActions : System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, System.EventArgs e) => LS.WS.UserActions.Load();
}
