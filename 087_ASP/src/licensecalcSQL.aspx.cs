/*
 * SQL Server license compliance page. After the calculator permission check it loads the
 * compliance rows, the license types and the missing-license rows, then sets the title.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Enums;

public partial class licensecalsSQL : LS.NoViewStatePage
{

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.LicensingCalculatorAccess);
        dscomputers = DB.ExecuteObject("web50SQLlicenses");
      
        // A fixed query with no request input, ordered by LicenseType so the types come back in
        // ascending code order.
        string sqlquery = "SELECT LicenseType, LicenseTypeName FROM tsysSqlLicenseTypes ORDER BY LicenseType ASC";
        licenseTypes = DB.ExecuteDataset(sqlquery);

        // The missing-license rows are loaded apart from the main compliance rows in dscomputers.
        missingLicenses = DB.ExecuteObject("web50SQLLicensesMissing");

		Page.Header.Title = "SQL Server license compliance | Software";
	}
}
