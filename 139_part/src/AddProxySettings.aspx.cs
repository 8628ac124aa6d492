/*
 * Restricts the first-run proxy-settings page to first run by redirecting any later request to
 * login. During first run it hands the servername request value and the public Settings field to a
 * loader.
 */
using System;
using System.Web.Security;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Models;

public partial class Firstrun_CloudFirst_AddProxySettings : NoViewStatePage
{
    private static readonly ConfigController ConfigController = new ConfigController(new ConfigRepository());
    public ScanServerProxySettings Settings = new ScanServerProxySettings();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ConfigController.IsFirstRun())
        {
            Response.Redirect(General.PathPrefix() + "login.aspx");
        }

        // Settings is passed by ref, so the loader may swap in a different object for the page to
        // expose.
        LS.CF.AddProxySettings.Load(ref Settings, Request["servername"]);
    }
}
