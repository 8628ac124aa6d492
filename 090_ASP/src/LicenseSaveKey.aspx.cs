/*
 * Restricts the page to users with the product-key permission, then passes the licensekey text box
 * by reference to a shared loader.
 */
using LS;
using LS.COMIntegration;
using LS.Enums;
using LS.Models.ComponentConfig;
using System;
using System.Web.UI.WebControls;


public partial class configuration_LicenseSaveKey : NoViewStatePage
{
    protected TextBox licensekey;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.CanChangeProductKey);

        LS.CF.LicenseSaveKey.Load( ref licensekey );

    }


}
