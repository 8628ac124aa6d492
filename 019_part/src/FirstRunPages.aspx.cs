/*
 * Turns the comma-separated pages parameter into menu entries, drops those the flags exclude and
 * splits a fixed width among the rest; finished installs go to login.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Models;
using LS.Models.ViewModels;
using LS.Utility;

public partial class Firstrun_FirstRunPages : NoViewStatePage
{
    private static readonly ConfigController ConfigController = new ConfigController(new ConfigRepository());

    private const int MenuWidth = 540;

    public List<FirstRunPage> MenuItems = new List<FirstRunPage>();
    public int MenuItemWidth;

    protected void Page_Load(object sender, EventArgs e)
    {

        if (!ConfigController.IsFirstRun())
        {
            Response.Redirect(General.PathPrefix() + "login.aspx");
        }

        // Without pages, MenuItems stays empty and MenuItemWidth stays 0.
        if (!string.IsNullOrEmpty(Request["pages"]))
        {
            // Each number maps to the first known page with that ItemNumber, keeping request order
            // and any repeats.
            MenuItems = Request["pages"].Split(',').Select(x => FirstRunPages.AllPossibleFirstRunPages.First(y => y.ItemNumber == int.Parse(x))).ToList();

            if (Request["withconfig"] == "0")
            {
                MenuItems.RemoveAll(x => x.ItemNumber == FirstRunPages.ConfigureScanning.ItemNumber);
            }

            if (Request["showcloudlogin"] == "0")
            {
                MenuItems.RemoveAll(x => x.ItemNumber == FirstRunPages.CloudLogin.ItemNumber);
            }

            // Integer division truncates: 4 items give 135 each, 7 give 77.
            MenuItemWidth = MenuWidth/MenuItems.Count;

        }

    }


}
