/*
 * Handles knowledge base page actions: checks the user's website access, then hands the request to
 * KnowledgebasePageActions.Load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Knowledgebase_KnowledgebasePageActions : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        LS.WS.KnowledgebasePageActions.Load(sender, e);
    }
}
