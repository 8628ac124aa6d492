/*
 * Reads a comma-separated list of page numbers from the request and keeps the
 * FirstRunPages.AllPages entries whose ItemNumber matches one of them. It lists those entries in
 * descending ItemNumber order and splits a width of 540 evenly among them. This work happens only
 * on the first GET, so on postbacks MenuItems stays empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS;
using LS.Data.Util;
using LS.Enums;
using LS.Models;
using LS.Models.Credentials;
using LS.Utility;
using LS.Utility.Authentication;
using LS.Utility.Credentials;
using LS.Utility.Licensing;
using LS.Utility.Licensing.Token;
using Miletra;
using Miletra.Models;
using System.Net.NetworkInformation;
using LS.Internal;
using SqlKata.Execution;
using System.Security.Principal;
using System.Web.UI.WebControls;
using System.Data;
using LS.Utility.File;
using LS.Utility.IpRange;

public partial class Firstrun_FirstRunPages : System.Web.UI.Page
{
    protected List<FirstRunPage> MenuItems = new List<FirstRunPage>();
    protected int MenuItemWidth;

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetNoStore();
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        Page.Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        if (!IsPostBack)
        {
            var firstRunPages = Request["pages"]?.Split(',');
            // This throws only when the pages value is missing, because splitting any string
            // yields at least one element.
            if (!(firstRunPages is { Length: > 0 })) throw new Exception("Firstrun pages not valid");

            // Numbers are compared as strings, so unknown or repeated values add nothing; "0,2"
            // selects items 0 and 2.
            var pages = FirstRunPages.AllPages.Where(x => firstRunPages.Contains(x.ItemNumber.ToString()));
            var menuItems = pages.Select(x => x).OrderBy(x => x.ItemNumber).ToList();
            // Walks the ascending list backwards, so MenuItems ends in descending order, for
            // example 2, 1, 0.
            for (var i = menuItems.Count; i > 0; i--)
            {
                MenuItems.Add(menuItems[i - 1]);
            }
            // Uses integer division, so three items get 180 each; 270 is used when nothing
            // matched.
            MenuItemWidth = MenuItems.Count > 0 ? 540 / MenuItems.Count : 270;
        }
    }
}
