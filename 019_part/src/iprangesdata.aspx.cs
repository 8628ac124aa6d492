/*
 * Supplies the network interfaces for the IP range step during first run, replacing the initial
 * empty list with the result of FirstRun.GetInterfaces; finished installs are redirected to login.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using LS.Models;
using LS;
using LS.Utility;
using LS.DAL;
using LS.Controllers;
using LS.WS;

public partial class Firstrun_IpRangesData : NoViewStatePage
{
    private static readonly ConfigController ConfigController = new ConfigController(new ConfigRepository());

    public List<InitialNetworkInterface> NetworkInterfaces = new List<InitialNetworkInterface>();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ConfigController.IsFirstRun())
        {
            Response.Redirect(General.PathPrefix() + "login.aspx");
        }

        NetworkInterfaces = FirstRun.GetInterfaces();

    }



}
