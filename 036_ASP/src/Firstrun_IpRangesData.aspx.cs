/*
 * Sends no-cache headers, then fills NetworkInterfaces from GetNetworkInterfaces on the first GET
 * only; on postbacks the field stays null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Utility;
using Miletra;
using Miletra.Models;
using SqlKata.Execution;
using LS.Bll;
using LS.Bll.Model.LinkedServer;
using LS.Data.Util;
using LS.Models;
using LS.Utility.IpRange;

public partial class Firstrun_IpRangesData : System.Web.UI.Page
{
    protected List<InitialNetworkInterface> NetworkInterfaces;

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetNoStore();
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        Page.Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        if (!IsPostBack)
        {
            // ToList enumerates the sequence once here, so every later read of the field sees the
            // same fixed list.
            NetworkInterfaces = GetNetworkInterfaces().ToList();
        }
    }
}
