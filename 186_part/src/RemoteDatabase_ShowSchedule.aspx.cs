/*
 * On load, the page only runs the current user's website access check.
 */
using System;
using System.Web.UI;
using LS;

public partial class configuration_DatabaseReplication_ShowSchedule : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
    }
}
