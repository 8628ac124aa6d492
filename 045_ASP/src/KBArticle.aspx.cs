/*
 * Shows one knowledge base article: after website and user access checks and the same setup-flag
 * redirect as the landing page, HelpdeskKnowledgebase.KBArticle fills kbData by reference.
 */
using LS.Enums;
using LS.Extensions.HtmlSanitizer;
using LS.Models.Helpdesk;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Knowledgebase_KBArticle : LS.NoViewStatePage
{
    public Dictionary<int, KBArticle> kbData = new Dictionary<int, KBArticle>();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.General.CheckWebsiteAccess();
        LS.User.Current().CheckUserWebsiteAccess();
        // Flags come from the first row of an application-wide setup table, and bool.Parse throws
        // if a value is not true or false.
        DataRow kben = ((DataTable)this.Application["hdsetup"]).Rows[0];

        if (!bool.Parse(kben["kbenabled"].ToString()) || (!LS.User.Current().IsAgent() && bool.Parse(kben["kbagentonly"].ToString())))
        {
            Response.Redirect(LS.General.PathPrefix() + "helpdesk");
        }

        LS.WS.HelpdeskKnowledgebase.KBArticle(sender, e, ref kbData);
    }
}
