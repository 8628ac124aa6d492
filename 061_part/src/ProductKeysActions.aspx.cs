/*
 * Checks the current user's read-write permission first, then delegates the load event to the
 * shared product-key actions handler.
 */
using LS;
using System;
using System.Web; 
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Configuration_ProductKeys_ProductKeysActions : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User user = LS.User.Current();
        user.CheckRoleRedirect(LS.Enums.Permission.rlReadWrite);
        LS.CF.ProductKeysActions.Load(sender, e);
    }

   
}
