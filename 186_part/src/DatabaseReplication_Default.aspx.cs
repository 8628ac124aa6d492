/*
 * Page code that checks the current user's website access, then fills two public tables, remote
 * servers and schedules, for its markup to read.
 */
using System;
using System.Web.UI;
using System.Data;
using LS;
using CF = LS.CF;
public partial class configuration_DatabaseReplication_Default : NoViewStatePage
{
    public DataTable RemoteServers = new DataTable();
    public DataTable Schedules = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        CF.DatabaseReplication.Load(ref RemoteServers, ref Schedules);
    }

    /// <summary>
    /// Returns the HTML checked attribute for "true" and an empty string for "false"; other text
    /// makes bool.Parse throw.
    /// </summary>
    public string ConvertChecked(string s)
    {
        if (bool.Parse(s))
        {
            return "checked='checked'";
        }
        return "";
    }
}
