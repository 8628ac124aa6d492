/*
 * Serves report data as JSON through LS.WS.Reportaspx.JSON_Load to users with ReportAccess or to
 * agents; anyone else is redirected to noaccess.aspx.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Newtonsoft.Json;
using System.Web.Profile;
using log4net;
using LS;
using LS.Controllers;
using LS.CustomControls;
using LS.DAL;
using LS.DAL.Report;
using LS.Enums;
using LS.Models;
using LS.Models.Widgets;
using LS.Utils;
using LS.Widget;
using LS.WS;

public partial class Reportjson : NoViewStatePage
{
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    /// <summary>
    /// Check permissions and process the request
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!LS.User.Current().IsInRole(LS.Enums.Permission.ReportAccess) && !LS.User.Current().IsAgent())
        {
            // The query names the missing permission followed by "%20or%20Agent%20Permissions",
            // which decodes to " or Agent Permissions". Response.Redirect with one argument ends
            // the response, so JSON_Load is not reached.
            Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + WebUser.GetPermissionDescription(LS.Enums.Permission.ReportAccess) + "%20or%20Agent%20Permissions");
        }

        LS.WS.Reportaspx.JSON_Load(sender, e);
    }
}
