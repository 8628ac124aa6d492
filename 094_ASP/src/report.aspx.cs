/*
 * Redirects every request, at render time, to Report/report.aspx under General.PathPrefix,
 * carrying the original query string over unchanged.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;

public partial class report : System.Web.UI.Page {
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        EnableViewState = false;
    }

    protected override void Render(HtmlTextWriter writer) {
        Response.Redirect(General.PathPrefix() + "Report/report.aspx" + Request.Url.Query);
    }
}
