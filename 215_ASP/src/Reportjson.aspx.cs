/*
 * Serves report data as JSON through Reportaspx.JSON_Load to users who have Webinventory or who
 * are agents.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;
using System.Xml.Xsl;
using LS;
using DocumentFormat.OpenXml;
using LS.Enums;
using LS.Models;
using LS.WS;


public partial class Reportjson : LS.NoViewStatePage
{
	protected void Page_Load(object sender, EventArgs e) {
        // The redirect happens only when both tests fail. In the noaccess URL, %20 stands for
        // spaces in the permission text.
        if (!User.Current().IsInRole(Permission.Webinventory) && !User.Current().IsAgent()) {
            Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + WebUser.GetPermissionDescription(Permission.Webinventory) + "%20or%20Agent%20Permissions");
        }
		Reportaspx.JSON_Load(sender,e);
    }
}
