/*
 * For administrators only, reads a logo file name from the logo uploads folder and the shared
 * helpdesk look table, and exposes both to the header preview markup.
 */
using System;
using LS;
using LS.CF;
using System.IO;
using LS.Enums;

public partial class configuration_HelpdeskLook_HeaderExample : NoViewStatePage
{
    public string hdlogo = "";
    public System.Data.DataTable hdheader = new System.Data.DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.AdministratePage);
        DirectoryInfo di = new DirectoryInfo(FolderMethods.GetPath(LSFolder.uploadsLogos));
        try
        {
            // Takes the first file listed; an empty or missing folder throws here, and the catch
            // leaves hdlogo as the empty string.
            hdlogo = di.GetFiles()[0].Name;
        }
        catch
        {

        }

        hdheader = (System.Data.DataTable)this.Application["hdlook"];
    }
}
