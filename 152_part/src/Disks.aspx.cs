/*
 * Page load for the disks page does one thing: it runs the current user's role check against read
 * permission.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;

public partial class Asset_Azure_Disks : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.ReadPermission);
    }
}
