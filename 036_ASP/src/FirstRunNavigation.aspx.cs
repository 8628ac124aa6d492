/*
 * Builds the comma-separated first-run page item numbers exposed in Pages, picking the steps from
 * request values; after first run, requests go to login instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LS;
using LS.Controllers;
using LS.CustomException;
using LS.DAL;
using LS.Models;

public partial class Firstrun_FirstRunNavigation : NoViewStatePage {
    public string Pages = string.Empty;

    private static readonly ConfigController ConfigController = new ConfigController(new ConfigRepository());

    /// <summary>
    /// Page load event for Firstrun_FirstRunNavigation.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e) {
        if (!ConfigController.IsFirstRun()) {
            // Response.Redirect with only a URL ends the response, so the list is built only
            // during first run.
            Response.Redirect(LS.General.PathPrefix()+ "login.aspx");
        }
        var firstRunPages = new List<int>();
        if (Request["classic"] == "1" || Request["classicoption"] == "1") {
            // classic=1 starts the classic flow at Welcome, while classicoption=1 alone starts it
            // at ManagementType; ConfigureScanning and Scan always close it.
            firstRunPages.Add(Request["classic"] == "1" ? FirstRunPages.Welcome.ItemNumber : FirstRunPages.ManagementType.ItemNumber);
            if (Request["admincredentials"] != "1") {
                firstRunPages.Add(FirstRunPages.ConfigureLogin.ItemNumber);    
            }
            
            firstRunPages.Add(FirstRunPages.ConfigureScanning.ItemNumber);
            firstRunPages.Add(FirstRunPages.Scan.ItemNumber);
        } else {
            // A missing showcloudlogin still shows ManagementType; only an explicit 0 hides it.
            if (Request["showcloudlogin"] != "0") {
                firstRunPages.Add(FirstRunPages.ManagementType.ItemNumber);
            }
            firstRunPages.Add(FirstRunPages.CloudPrerequisites.ItemNumber);
            firstRunPages.Add(FirstRunPages.CloudLogin.ItemNumber);
            if (Request["advancedscanning"] == "1") {
                firstRunPages.Add(FirstRunPages.ConfigureScanning.ItemNumber);
            }
        }

        Pages = String.Join(",", firstRunPages);
    }
}
