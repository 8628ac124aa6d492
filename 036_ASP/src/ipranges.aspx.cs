/*
 * Does no work of its own beyond sending requests to the login page once first run has ended.
 */
using System;

using LS;
using LS.Controllers;
using LS.CustomException;
using LS.DAL;

public partial class Firstrun_IpRanges : NoViewStatePage {
    private static readonly ConfigController ConfigController = new ConfigController(new ConfigRepository());

    protected void Page_Load(object sender, EventArgs e) {
        if (!ConfigController.IsFirstRun()) {
            Response.Redirect(General.PathPrefix()+ "login.aspx");
        }
    }
}
