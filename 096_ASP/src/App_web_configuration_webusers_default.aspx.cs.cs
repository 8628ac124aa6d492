/*
 * Prepares data for the web users configuration view. After a permission check, it copies the
 * shared running-session map into a per-request dictionary without duplicate logins. It then reads
 * configuration, layout, website access mode, request protocol and a cloud configuration flag into
 * public fields.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using LS;
using LS.Enums;
using LS.Controllers;
using LS.DAL;
public class configuration_WebUsers_Default : NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    public Dictionary<string, LS.Models.WebUser> sessions;
    public bool showbanner;
    public string banner = "";
    public DataRow customlayout;
    public string WebsiteAccess;
    public DataTable config = new DataTable();
    public string Protocol;
    public bool HasCloudConfiguration;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Configuration_WebUsers);
        this.sessions = new Dictionary<string, LS.Models.WebUser>();

        // Holding the application-wide lock object stops other code that takes the same lock from
        // changing the shared session map while it is enumerated.
        lock (this.Application["lock_runningSessions"])
        {
            foreach (KeyValuePair<string, LS.Models.WebUser> currSession in (Dictionary<string, LS.Models.WebUser>)Application["runningSessions"])
            {
                // Keeps only the first session seen for each domain, user name and IP triple; two
                // entries for one user from one IP yield one, under the first key.
                if (!this.sessions.Any(x => x.Value.UserDomain == currSession.Value.UserDomain && x.Value.UserName == currSession.Value.UserName && x.Value.IP == currSession.Value.IP))
                {
                    this.sessions.Add(currSession.Key, currSession.Value);
                }
            }
        }
        this.config = DB.ExecuteDataset("SELECT banner, showbanner, adminlogin, ForceHttps FROM TsysConfig", new System.Data.IDbDataParameter[] { });
        // Expects at least one layout row; Rows[0] throws on an empty table.
        this.customlayout = DB.ExecuteDataset("SELECT * FROM TsysCustomLayout").Rows[0];


        this.WebsiteAccess = LS.DB.ExecuteDataset("SELECT TOP 1 WebsiteAccess FROM tsysConfig").Rows[0]["WebsiteAccess"].ToString();
        Protocol = System.Web.HttpContext.Current.Request.IsSecureConnection ? "HTTPS" : "HTTP";
        HasCloudConfiguration = new CloudConfigurationController(new CloudConfigurationRepository()).GetHasCloudConfiguration();

    }

}
