/*
 * Checks the current user against the Reports permission before LS.WS.TotalReport.Load builds the
 * page.
 */
using System;
using LS;

public partial class Totalreport : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Reports);
        LS.WS.TotalReport.Load(sender, e);
    }
}
