/*
 * Master page whose load handler, on each page load, passes the ViewAssets permission to
 * CheckRoleRedirect on the current user.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Asset_Aws_Aws : System.Web.UI.MasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewAssets);
    }
}
