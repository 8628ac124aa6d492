/*
 * After a Configuration permission check, hands the page event to CF.MainPageActions.Load, which
 * can assign data through its ref parameter.
 */
using System;
using LS;
using LS.Enums;
using System.Web;
using CF = LS.CF;
using System.Data;

public partial class configuration_MainPage_MainPageActions : NoViewStatePage
{
    public DataTable data;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.Configuration);
        CF.MainPageActions.Load(sender, e, ref data);
    }
}
