/*
 * Page with no view state whose load handler does nothing but check the current user against the
 * ViewWindowsLocalMachine permission.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Asset_Config_Windows_LocalComputer : LS.NoViewStatePage
{
   protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewWindowsLocalMachine);

    }
}
