/*
 * Serves the knowledge base landing page: PreInit enforces login and website access and swaps in
 * the client master for users without the Knowledgebase permission, then Load checks setup flags
 * and lets HelpdeskKnowledgebase.Load fill the public fields by reference.
 */
using LS.Models.Helpdesk;
using LS.WS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Knowledgebase : LS.NoViewStatePage
{

    public Dictionary<int, KBArticle> kbData = new Dictionary<int, LS.Models.Helpdesk.KBArticle>();
    public Dictionary<int, KBCategory> kbcategories;
    public int maxkbarticles;
    public DataTable files;
    public DataRow hdlook;
    public DataRow kben;

    protected void Page_PreInit(object sender, EventArgs e)
    {
        HttpContext context = HttpContext.Current;

        // Handling authentication
        if (!context.User.Identity.IsAuthenticated)
        {
            // An unauthenticated request gets through only when the session holds a web user and
            // the current user uses custom authentication.
            if (context.Session["Webuser"] == null || !LS.User.Current().CustomAuth)
            {
                LS.General.RedirectToLogin();
            }
        }

        LS.User.Current().CheckUserWebsiteAccess();

        if (!LS.User.Current().IsInRole(LS.Enums.Permission.Knowledgebase))
        {
            Page page = (Page)HttpContext.Current.Handler;
            // Replaces the master page's own master file, which has to happen in PreInit before
            // the masters are applied.
            page.Master.MasterPageFile = LS.General.PathPrefix() + "helpdesk/Client.master";
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        kben = ((DataTable)this.Application["hdsetup"]).Rows[0];

        // Redirects, ending the request, when the knowledge base is off, or when it is agent-only
        // and the user is not an agent.
        if (!bool.Parse(kben["kbenabled"].ToString()) || (!LS.User.Current().IsAgent() && bool.Parse(kben["kbagentonly"].ToString())))
        {
            Response.Redirect(LS.General.PathPrefix() + "helpdesk");
        }

        LS.WS.HelpdeskKnowledgebase.Load(sender, e, ref this.kbData, ref this.kbcategories, ref this.files, ref this.maxkbarticles, ref this.hdlook);
    }
}
