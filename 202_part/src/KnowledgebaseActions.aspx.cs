/*
 * Guards the knowledgebase actions page with a permission check, then hands its load event to a
 * shared handler.
 */
using System;

public partial class Knowledgebase_Knowledgebase_KnowledgebaseActions : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState {
    
    protected void Page_Load(object sender, EventArgs e) {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.KnowledgebaseActions);
        LS.CF.KnowledgebaseActions.Load(sender, e);
    }
}
