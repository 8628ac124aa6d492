/*
 * Turns the comma-separated item numbers in the pages value into menu entries, drops
 * ConfigureScanning or CloudLogin when asked, and shares a fixed width of 540 evenly among the
 * remaining items.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LS;
using LS.Controllers;
using LS.CustomException;
using LS.DAL;
using LS.Models;

public partial class Firstrun_FirstRunPages : NoViewStatePage {
    public List<FirstRunPage> MenuItems = new List<FirstRunPage>();
    public int MenuItemWidth;

    private const int MenuWidth = 540;

    private static readonly ConfigController ConfigController = new ConfigController(new ConfigRepository());

    protected void Page_Load(object sender, EventArgs e) {
        if (!ConfigController.IsFirstRun()) {
            Response.Redirect(LS.General.PathPrefix()+ "login.aspx");
        }
        if (!string.IsNullOrEmpty(Request["pages"])) {
            // Request order and duplicates are kept; a number that fails to parse or matches no
            // entry in AllPossibleFirstRunPages throws.
            MenuItems = Request["pages"].Split(',').Select(x => FirstRunPages.AllPossibleFirstRunPages.First(y => y.ItemNumber == int.Parse(x))).ToList();
            
            if (Request["withconfig"] == "0") {
                MenuItems.RemoveAll(x => x.ItemNumber == FirstRunPages.ConfigureScanning.ItemNumber);
            }
            if (Request["showcloudlogin"] == "0"){
                MenuItems.RemoveAll(x => x.ItemNumber == FirstRunPages.CloudLogin.ItemNumber);
            }

            // Integer division: 4 items get 540 / 4 = 135 each, and 7 items get 77.
            MenuItemWidth = MenuWidth / MenuItems.Count;
        }
    }
}
