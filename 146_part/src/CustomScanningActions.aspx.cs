/*
 * Checks that the current user holds the scanning edit permission before passing page loading to
 * CustomScanningActions.Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Scanning_CustomScanning_CustomScanningActions : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ScanningEdit);
        LS.CF.CustomScanningActions.Load(sender, e);
    }
}
