/*
 * Moves old edit-report links under the "Report/" path.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;

public partial class editreport : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    /// <summary>
    /// The page never sets these five fields, because every load redirects.
    /// </summary>
    public string lastsaved = "";
    public string lastsavedby = "";
    public string prevlink = "";
    public string reporttitle = "";
    public bool showTitle = true;

    protected void Page_Load(object sender, EventArgs e)
    {
        // RawUrl holds both the path and the query string, so all request arguments are passed on
        // to the new address.
        Response.Redirect(LS.General.PathPrefix() + "Report/" + Request.RawUrl);
    }
}
