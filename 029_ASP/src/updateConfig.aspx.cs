/*
 * Requires the Configuration permission, then lets LS.CF.UpdateConfig.Load fill scanservers,
 * multipleServers and customReports by ref.
 */
using System;
using System.Data;
using System.Web.SessionState;

public class Configuration_updateConfig : LS.NoViewStatePage, IRequiresSessionState
{
    public bool multipleServers;
    public bool customReports;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        LS.CF.UpdateConfig.Load(ref scanservers, ref multipleServers, ref customReports);
    }

    /// <summary>
    /// The field initializer runs before Page_Load, so scanservers is an empty table rather than
    /// null when it is passed to Load.
    /// </summary>
    public DataTable scanservers = new DataTable();
}
