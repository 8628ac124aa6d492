/*
 * Page load does nothing but redirect to the Report path.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.CodeDom.Compiler;
using LS;
using LS.WS;

public partial class editreport : LS.NoViewStatePage
{
    public string lastsaved = "";
    public string lastsavedby = "";
    public string prevlink = "";
    public string reporttitle = "";
    public Boolean showTitle = true;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The raw URL, with path and query, is appended after "Report/"; Response.Redirect with
        // one argument also ends the response.
        Response.Redirect(General.PathPrefix() + "Report/" + Request.RawUrl);
    }
}
