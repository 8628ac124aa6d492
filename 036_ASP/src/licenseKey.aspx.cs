/*
 * Only guards access: after first run, each request is redirected to login and nothing else runs.
 */
using System;

using LS;
using LS.Controllers;
using LS.CustomException;
using LS.DAL;

public partial class Firstrun_LicenseKey : NoViewStatePage {
    private static readonly ConfigController ConfigController = new ConfigController(new ConfigRepository());

    protected void Page_Load(object sender, EventArgs e) {
        if (!ConfigController.IsFirstRun()) {
            Response.Redirect(General.PathPrefix()+ "login.aspx");
        }
    }
}
