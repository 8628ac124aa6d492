/*
 * The init handler redirects to login once first run has ended, then calls LS.User.Create and
 * General.CheckWebsiteAccess; the load handler fills the public ViewModel from WS.FirstRun.Load.
 */
using System;

using LS;
using LS.Controllers;
using LS.CustomException;
using LS.DAL;
using LS.Models;
using LS.Models.ViewModels;

/// <summary>
/// Class for the firstRun page.
/// </summary>
public partial class Firstrun_Default : NoViewStatePage {

    protected global::System.Web.UI.HtmlControls.HtmlForm firstrunform;
    public FirstRunViewModel ViewModel;
    private static readonly ConfigController ConfigController = new ConfigController(new ConfigRepository());

    protected void Page_init(object sender, EventArgs e) {
        if (!ConfigController.IsFirstRun()) {
            Response.Redirect(LS.General.PathPrefix()+ "login.aspx");
        }
        // Reached only when the redirect above did not end the response.
        LS.User.Create();
        General.CheckWebsiteAccess();
    }

    protected void Page_Load(object sender, EventArgs e) {
        ViewModel = WS.FirstRun.Load();
    }
}
