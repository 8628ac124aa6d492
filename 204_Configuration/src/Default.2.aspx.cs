/*
 * Supplies the page's license and sends iframed requests back to the General.PathPrefix() address,
 * passing the current path as the query string.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using LS;
using LS.CustomControls;
using LS.Enums;
using System.Web;
using System.Web.UI.HtmlControls;

public partial class Configuration_Default : Page
{
    LS.License _license;
    public LS.License license
    {
        get
        {
            // Helpdesk mode returns the held license with its agent license cleared; otherwise the
            // application-wide one.
            if (siteMode == SiteMode.Helpdesk && _license != null)
            {
                _license.setAgentLicense(null);
                return _license;
            }

            return Application["License"] as LS.License;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        CommonMaster master = (CommonMaster)Master.Master;
        if (master != null)
        {
            if (master.IsIframed)
            {
                // A path "/a/b" yields prefix + "?/a/b".
                Response.Redirect(General.PathPrefix() + (String.IsNullOrEmpty(Request.Url.AbsolutePath) ? "" : "?" + Request.Url.AbsolutePath));
            }
        }
    }
}
