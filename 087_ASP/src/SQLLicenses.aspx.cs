/*
 * Checks the license-tracking permission, then fills the public SQL license table by reference.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Enums;
using CF = LS.CF;

public partial class Software_licenses_SQLLicenses : LS.NoViewStatePage
{
    public System.Data.DataTable TblSQLLicenses;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before loading so no license data is fetched ahead of the permission check.
        User.Current().CheckRoleRedirect(Permission.SettingsLicenseTrackAccess);
        CF.LicenseTracking.LoadSQLLicences(ref TblSQLLicenses);
    }
}
