/*
 * Builds the first-run page numbers for the navigation page. Pages 0 and 1 are always included,
 * and page 2 is added when ips is exactly "1". The result is joined into a comma-separated string
 * such as "0,1,2", the same format FirstRunPages reads from its pages parameter.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Web;
using System.Web.UI;
using LS;
using LS.Utility;
using Miletra;
using System.Diagnostics;

public partial class Firstrun_FirstRunNavigation : System.Web.UI.Page
{
    protected string Pages;

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetNoStore();
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        Debug.WriteLine("Websites - Firstrun_FirstRunNavigation IsPostback: " + IsPostBack);
        if (!IsPostBack)
        {
            var pages = new List<int> { 0, 1 };
            // Request[] also searches form values, cookies and server variables; an absent value
            // or any value other than "1" leaves two pages.
            if (Request["ips"] != null && Request["ips"] == "1")
            {
                pages.Add(2);
            }

            Pages = string.Join(",", pages);
        }
    }
}
