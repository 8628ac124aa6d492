/*
 * Only guards the license key page: once first run is over the request is redirected to login,
 * otherwise nothing else is done here.
 */
using System;
using LS;
using LS.Controllers;
using LS.DAL;

public partial class Firstrun_LicenseKey : NoViewStatePage
{
    private static readonly ConfigController ConfigController = new ConfigController(new ConfigRepository());

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ConfigController.IsFirstRun())
        {
            Response.Redirect(General.PathPrefix() + "login.aspx");
        }

    }
}
