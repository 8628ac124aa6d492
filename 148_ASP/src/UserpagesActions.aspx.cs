/*
 * Backs the User Pages actions endpoint: after the configuration permission check,
 * LS.CF.UserpagesActions.Load fills DsAdmins and count by reference.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Configuration_UserPages_UserpagesActions : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    // the form controls are declared beside their builders (UserpagesActions.2.aspx.cs)

    public int count;

    public DataTable DsAdmins = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        LS.CF.UserpagesActions.Load(sender, e, ref DsAdmins, ref count);
    }
}
