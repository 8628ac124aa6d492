/*
 * On each load, replaces the empty view model created with the page by the one WS.Assets.Load
 * returns.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using UIHelpers;
using Resources;
using LS.Models.ViewModels;
using LS.Controllers.Helpdesk;

public partial class Assets : NoViewStatePage
{
	public AssetsViewModel ViewModel = new AssetsViewModel();

	protected void Page_Load(object sender, EventArgs e)
	{
		ViewModel = WS.Assets.Load();
	}
}
