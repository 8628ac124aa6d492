/*
 * Redirects each request to PathPrefix() + "Report/" followed by the raw request URL, so this page
 * renders no content of its own.
 */
using System;
using LS;

public partial class editreport : LS.NoViewStatePage
{
    public string lastsaved = "";
    public string lastsavedby = "";
    public string prevlink = "";
    public string reporttitle = "";
    public bool showTitle = true;

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Redirect(LS.General.PathPrefix() + "Report/" + Request.RawUrl);
    }
}
