/*
 * Redirects to the login page once first run has ended; otherwise passes the load to
 * CF.FirstRunActions.Load with a null event argument.
 */
using System;

using LS;
using LS.Controllers;
using LS.CustomException;
using LS.DAL;

public partial class FirstRun_FirstRunActions : NoViewStatePage {
    private static readonly ConfigController ConfigController = new ConfigController(new ConfigRepository());

    protected void Page_Load(object sender, EventArgs e) {
        if (!ConfigController.IsFirstRun()) {
            Response.Redirect(LS.General.PathPrefix()+ "login.aspx");
        }
        CF.FirstRunActions.Load(sender, null);
    }
}
