/*
 * Code-behind that, on every request, loads the current user's centers into a public list the page
 * markup can read.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public partial class Widgets_vCenterOverview : System.Web.UI.Page
{
    public List<LS.Models.vCenter.VCenter> Centers { get; set; }

    protected void Page_Load(object sender, EventArgs e)
    {
		// There is no postback check, so the list is fetched again on each request.
		Centers = LS.Controllers.VCenterController.GetCentersForCurrentUser();
    }
}
