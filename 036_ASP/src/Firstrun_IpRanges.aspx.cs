/*
 * Serves the IP ranges page. It only sends no-cache headers and writes whether the request is a
 * postback to the debug output, holding no state of its own.
 */
using System;
using System.Security.Principal;
using System.Web;
using System.Web.UI;
using LS;
using Miletra.Models;
using LS.Utility;
using Miletra;
using System.Diagnostics;
using LS.Enums;
using SqlKata.Execution;
using LS.Utility.IpRange;

public partial class Firstrun_IpRanges : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetNoStore();
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        Debug.WriteLine("Websites - Firstrun_IpRanges IsPostback: " + IsPostBack);
    }
}
