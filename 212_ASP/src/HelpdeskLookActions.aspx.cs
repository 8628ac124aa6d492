/*
 * Checks administrator rights, then passes the request to HelpdeskLookActions.Load; the fields
 * hold the logo upload form controls, set when the page builds its control tree.
 */
using System;
using LS;
using LS.CF;
using LS.Enums;

public partial class configuration_HelpdeskLook_HelpdeskLookActions : NoViewStatePage
{
    protected System.Web.UI.WebControls.FileUpload FileLogo;
    protected System.Web.UI.WebControls.Button btnOK;
    protected System.Web.UI.HtmlControls.HtmlForm frmUploadLogo;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.AdministratePage);
        HelpdeskLookActions.Load();
    }
}
