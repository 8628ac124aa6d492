/*
 * Checks the license-tracking permission, then fills the public software license table by
 * reference.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Enums;

public partial class Software_licenses_SoftwareLicenses : LS.NoViewStatePage
{
    public System.Data.DataTable TblLicenses;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check comes first, before the software license data is loaded.
        User.Current().CheckRoleRedirect(Permission.SettingsLicenseTrackAccess);
        LS.CF.LicenseTracking.LoadSoftwareLicences(ref TblLicenses);
    }
}
