/*
 * Page whose load calls a license actions Load method with no arguments and no access check made
 * here first.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;

public partial class licenseActions : LS.NoViewStatePage
{
	protected void Page_Load(object sender, EventArgs e) {
		MiletraLicenseActions.Load();
	}
}
