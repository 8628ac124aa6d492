/*
 * Turns request flags into the comma-separated, ordered list of first-run page numbers in Pages;
 * finished installs go to login.
 */
using System;
using System.Collections.Generic;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Models;

public partial class Firstrun_FirstRunNavigation : NoViewStatePage
{
    private static readonly ConfigController ConfigController = new ConfigController(new ConfigRepository());

    public string Pages = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ConfigController.IsFirstRun())
        {
            Response.Redirect(General.PathPrefix() + "login.aspx");
        }

        var pages = new List<int>();
        // Classic path: Welcome leads for classic=1, else ManagementType; admincredentials=1 drops
        // ConfigureLogin; ConfigureScanning and Scan always close it.
        if (Request["classic"] == "1" || Request["classicoption"] == "1")
        {
            pages.Add(Request["classic"] == "1" ? FirstRunPages.Welcome.ItemNumber : FirstRunPages.ManagementType.ItemNumber);
            if (Request["admincredentials"] != "1")
            {
                pages.Add(FirstRunPages.ConfigureLogin.ItemNumber);
            }
            pages.Add(FirstRunPages.ConfigureScanning.ItemNumber);
            pages.Add(FirstRunPages.Scan.ItemNumber);
        }
        else
        {
            // A missing showcloudlogin still shows ManagementType; only an exact "0" hides it.
            if (Request["showcloudlogin"] != "0")
            {
                pages.Add(FirstRunPages.ManagementType.ItemNumber);
            }
            pages.Add(FirstRunPages.CloudPrerequisites.ItemNumber);
            pages.Add(FirstRunPages.CloudLogin.ItemNumber);
            if (Request["advancedscanning"] == "1")
            {
                pages.Add(FirstRunPages.ConfigureScanning.ItemNumber);
            }
        }

        // E.g. classic=1 alone yields the Welcome, ConfigureLogin, ConfigureScanning and Scan
        // numbers, comma-joined.
        Pages = String.Join(",", pages);

    }
}
