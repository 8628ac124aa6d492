/*
 * Sends no-cache headers on every request and creates a fresh FirstRunViewModel only on the first
 * GET. Page instances are per request, so on a postback ViewModel is still null when Page_Load
 * ends.
 */
using System;
using System.Security.Claims;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.BLL;
using LS.Enums;
using LS.Models;
using LS.Models.Credentials;
using LS.Services;
using LS.Utility;
using LS.Utility.Credentials;
using LS.Utility.File;
using Miletra;
using Miletra.Models;
using SqlKata.Execution;

public partial class Firstrun_Default : System.Web.UI.Page
{
    public FirstRunViewModel ViewModel { get; set; }


    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetNoStore();
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        if (!IsPostBack)
        {
            ViewModel = new FirstRunViewModel();
        }
    }
}
