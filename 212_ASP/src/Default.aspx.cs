/*
 * For administrators only, exposes the shared helpdesk look table from application state and the
 * server's installed font families as public fields for the page markup to render.
 */
using System;
using LS;
using LS.CF;
using System.Drawing.Text;
using LS.Enums;

public partial class configuration_HelpdeskLook_Default : NoViewStatePage
{
    public System.Data.DataTable look;
    public System.Drawing.FontFamily[] fontFamilies;
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.AdministratePage);
        look = (System.Data.DataTable)this.Application["hdlook"];

        InstalledFontCollection fonts = new InstalledFontCollection();
        fontFamilies = fonts.Families;
    }
}
