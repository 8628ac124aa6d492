/*
 * Page code that runs the website access check first, then fills two public tables for its markup
 * through one Load call that takes both by ref.
 */
using System;
using System.Web.UI;
using System.Data;
using LS;
using CF = LS.CF;

public partial class configuration_DatabaseReplication_RemoteDatabaseActions : NoViewStatePage
{

    public DataTable timeschedules = new DataTable();
    public DataTable RemoteDatabase = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        CF.DatabaseReplicationActions.Load( ref timeschedules, ref RemoteDatabase);
    }
}
