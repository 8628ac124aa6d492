/*
 * Checks the license-tracking permission, then fills the public operating system license table by
 * reference.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Enums;

public partial class Software_licenses_WindowsLicenses : LS.NoViewStatePage
{
    public System.Data.DataTable Tbloslicenses;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check comes first, before the Windows license data is loaded.
        User.Current().CheckRoleRedirect(Permission.SettingsLicenseTrackAccess);
        LS.CF.LicenseTracking.LoadWindowsLicences(ref Tbloslicenses);
    }
}
