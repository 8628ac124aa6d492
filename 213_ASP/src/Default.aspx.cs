/*
 * Serves the helpdesk start page: users with the CanViewTickets permission are sent on to the
 * ticket list, and for everyone else HelpdeskDefault.Load fills the public fields below by
 * reference, using the page's controls, so the markup can read them once Page_Load has run.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using LS;
using LS.CF;
using LS.Enums;
using LS.Models.Helpdesk;
using LS.WS;
using LS.WS.Exclude;

public partial class helpdesk_Default : NoViewStatePage
{
    public int TemplateID = 1;
    public string Loadertext;
    public int NumberOfWidgets;
    public int tabID;
    public JsReturnObject mytickets = new JsReturnObject();
    public JsReturnObject recentchanges = new JsReturnObject();
    public DataTable dsTabs;
    public bool kbenabled;
    public DataTable clienttickettypes = new DataTable();
    public DataTable tickettypeicons = new DataTable();
    public Dictionary<int, KBArticle> lastkb;

    protected void Page_PreInit(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();

        HelpdeskActions2.HdPagePreInit(this);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Response.Redirect with only a URL ends the response, so the HelpdeskDefault.Load call
        // below runs only for users without this permission.
        if (LS.User.Current().IsInRole(Permission.CanViewTickets))
        {
            Response.Redirect(General.PathPrefix() + "helpdesk/Tickets.aspx");
        }

        HelpdeskDefault.Load(sender, e, ref tabID, ref TemplateID, ref NumberOfWidgets, ref Loadertext, ref dsTabs, template,
                             pageHeader, mainWidgets, listDiv, ref mytickets, ref recentchanges, ref clienttickettypes, ref tickettypeicons, ref kbenabled, ref lastkb);
    }
}
