/*
 * Master page for knowledgebase option pages that gives content pages a head placeholder and a
 * content placeholder; its load handler does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;

public class Knowledgebase_KnowledgebaseOptions_KnowledgebaseOptions : System.Web.UI.MasterPage
{
	protected System.Web.UI.WebControls.ContentPlaceHolder helpdeskhead;
	protected System.Web.UI.WebControls.ContentPlaceHolder helpdeskcontent;

	/// <summary>
	/// Typed shortcuts that cast the context's profile and application instance; a cast fails with
	/// an exception if the runtime types differ.
	/// </summary>
	protected System.Web.Profile.DefaultProfile Profile => (System.Web.Profile.DefaultProfile)Context.Profile;
	protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

	protected void Page_Load(object sender, EventArgs e)
	{
	}
}
