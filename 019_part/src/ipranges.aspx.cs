/*
 * Guards the IP ranges page so it is reachable only during first run; afterwards requests are
 * redirected to login.
 */
using System;
using LS;
using LS.Utility;
using LS.DAL;
using LS.Controllers;

public partial class Firstrun_IpRanges : NoViewStatePage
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
