/*
 * Serves the first-run start page: it sends finished installs to login, prepares user and access
 * state during init and builds the view model during load.
 */
using System;
using LS;
using LS.Models.ViewModels;
using LS.Utility;
using LS.WS;
using LS.DAL;
using LS.Controllers;

public partial class Firstrun_Default : NoViewStatePage
{
    private static readonly ConfigController ConfigController = new ConfigController(new ConfigRepository());

    public FirstRunViewModel ViewModel;

    protected void Page_Init(object sender, EventArgs e) // (Page_Init: Mono wires the handler only by its exact case)
    {
        if (!ConfigController.IsFirstRun())
        {
            Response.Redirect(General.PathPrefix() + "login.aspx");
        }

        LS.User.Create();
        General.CheckWebsiteAccess();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs after Page_Init, so the user creation and access check have already happened.
        ViewModel = FirstRun.Load();
    }

}
