public partial class Knowledgebase_KnowledgebaseOptions_KnowledgebaseOptions : System.Web.UI.MasterPage
{
	protected System.Web.UI.WebControls.ContentPlaceHolder helpdeskhead;
	protected System.Web.UI.WebControls.ContentPlaceHolder helpdeskcontent;

	/// <summary>
	/// Hides the base Profile by casting the request's profile to DefaultProfile; any other profile
	/// type makes the cast throw.
	/// </summary>
	protected new System.Web.Profile.DefaultProfile Profile {
		get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
	}

	protected ASP.global_asax ApplicationInstance {
		get { return (ASP.global_asax)Context.ApplicationInstance; }
	}

	/// <summary>
	/// Empty, so loading this master page runs no code of its own.
	/// </summary>
	protected void Page_Load(object sender, System.EventArgs e)
	{
	}
}
