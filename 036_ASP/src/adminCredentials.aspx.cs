/*
 * Redirects to login once first run has ended; otherwise
 * WS.FirstRun.GetFirstRunBuiltInCredentialNecessaryData fills the public ServerName field through
 * its ref parameter.
 */
using System;

using LS;
using LS.Controllers;
using LS.CustomException;
using LS.DAL;
using LS.Models.MiletraAPI;

public partial class Firstrun_AdminCredentials : NoViewStatePage {
    public string ServerName;

    private static readonly ConfigController ConfigController = new ConfigController(new ConfigRepository());

    protected void Page_Load(object sender, EventArgs e) {
        if (!ConfigController.IsFirstRun()) {
            Response.Redirect(General.PathPrefix()+ "login.aspx");
        }
        WS.FirstRun.GetFirstRunBuiltInCredentialNecessaryData(ref ServerName);
    }
}
