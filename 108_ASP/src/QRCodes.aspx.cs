/*
 * Checks the admin permission first, then runs the single QR code output when any 'single' request
 * value exists, or the full QR output otherwise.
 */
using System;
using System.Web;

public partial class qrcodes_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.PERM_ADMIN);

        if (Request["single"] != null)
        {
            LS.QrCodesManager.QRCodesSingle();
            return;
        }

        LS.QrCodesManager.QRCodes();
    }

}
