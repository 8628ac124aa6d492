/*
 * Exposes the network interfaces returned by WS.FirstRun.GetInterfaces in NetworkInterfaces while
 * first run is active, and redirects to login otherwise.
 */
using System;
using System.Collections.Generic;
using System.Web.Services;

using LS;
using LS.Controllers;
using LS.CustomException;
using LS.DAL;
using LS.Models;
using LS.Models.ScanUtility;
using LS.Models.ViewModels;

public partial class Firstrun_IpRangesData : NoViewStatePage {
    private static readonly ConfigController ConfigController = new ConfigController(new ConfigRepository());

    /// <summary>
    /// Starts as an empty list until Page_Load replaces it with the fetched interfaces.
    /// </summary>
    public List<InitialNetworkInterface> NetworkInterfaces = new List<InitialNetworkInterface>();

    protected void Page_Load(object sender, EventArgs e) {
        if (!ConfigController.IsFirstRun()) {
            Response.Redirect(General.PathPrefix()+ "login.aspx");
        }
        NetworkInterfaces = WS.FirstRun.GetInterfaces();
    }
}
