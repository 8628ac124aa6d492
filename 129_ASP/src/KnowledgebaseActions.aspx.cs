/*
 * Page code-behind that checks the HelpdeskAdmin permission, then passes its load event unchanged
 * to LS.CF.KnowledgebaseActions.Load.
 */
using LS;
using LS.Enums;
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Knowledgebase_Knowledgebase_KnowledgebaseActions : LS.NoViewStatePage, IRequiresSessionState
{
    protected HtmlForm Form1;
    protected HtmlForm addkbfrm;
    protected HtmlForm kbeditfrm;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The check runs first, so the delegated load follows it.
        User.Current().CheckRoleRedirect(Permission.HelpdeskAdmin);
        LS.CF.KnowledgebaseActions.Load(sender, e);
    }
}
