/*
 * Checks the current user's server-log permission, then has ServerLog.Load fill the public server
 * list, scan server and result fields.
 */
using System;
using System.Data;
using LS;
using LS.CF;
using LS.Enums;

public partial class configuration_SystemErrors_Default : NoViewStatePage
{
    public DataTable Result;
    public DataTable Servers;
    public string Scanserver;

    protected void Page_Load(object sender, EventArgs e)
    {

        LS.User.Current().CheckRoleRedirect(Permission.ViewServerLog);
        // The three fields start null and are set here through these ref arguments.
        ServerLog.Load(ref Servers, ref Scanserver, ref Result);

    }

}
