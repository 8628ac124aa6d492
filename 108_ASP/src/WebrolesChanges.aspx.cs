/*
 * Turns off the role-change notice in the database and in application state.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;

public partial class WebrolesChanges : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();

        // There is no WHERE clause, so this updates every row of tsysconfig.
        DB.ExecuteNonQuery("UPDATE tsysconfig SET showrolechanges = 0");
        // Application state is shared by all sessions, so this also clears the notice for every
        // user.
        Application["showrolechange"] = false;
    }
}
