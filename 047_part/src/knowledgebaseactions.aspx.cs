/*
 * Code-behind that, on each load, checks the ItAssetKnowledgeBaseEdit permission for the current
 * user and then passes the load event to a shared actions handler.
 */
using System.Web.UI.HtmlControls;
using LS;

public partial class Knowledgebase_Knowledgebase_KnowledgebaseActions : NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
	protected HtmlForm Form1;
	protected HtmlForm addkbfrm;
	protected HtmlForm kbeditfrm;

	protected new System.Web.Profile.DefaultProfile Profile {
		get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
	}

	protected ASP.global_asax ApplicationInstance {
		get { return (ASP.global_asax)Context.ApplicationInstance; }
	}

	protected void Page_Load(object sender, System.EventArgs e)
	{
		// Comes first so the role check happens before any action handling.
		LS.User.Current().CheckRoleRedirect(Enums.Permission.ItAssetKnowledgeBaseEdit);
		LS.CF.KnowledgebaseActions.Load(sender, e);
	}
}
