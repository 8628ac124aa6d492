/*
 * Handles the knowledgebase action page, which requires session state and keeps no view state. On
 * load it checks the current user against the knowledgebase_action_pages permission, then passes
 * the load event to the shared LS.CF.KnowledgebaseActions handler.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;
using LS.Helpdesk;
using LS.Enums;
using LS.Interfaces;

public class Knowledgebase_Knowledgebase_KnowledgebaseActions : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected System.Web.UI.HtmlControls.HtmlForm addkbfrm;
    protected System.Web.UI.HtmlControls.HtmlForm kbeditfrm;

    protected System.Web.Profile.DefaultProfile Profile => (System.Web.Profile.DefaultProfile)Context.Profile;
    protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        // The permission check comes first, so the shared handler is reached only after the check
        // returns.
        LS.User.Current().CheckRoleRedirect(Permission.knowledgebase_action_pages);
        LS.CF.KnowledgebaseActions.Load(sender, e);
    }
}
