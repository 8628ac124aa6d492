/*
 * Builds the auto-update landing page's view model on each load for the page to render.
 */
using System;
using LS;
using LS.Utility;
using LS.WS.AutoUpdate;
using LS.Models.ViewModels.AutoUpdate;

public class configuration_AutoUpdate_Default : NoViewStatePage
{
    public AutoUpdateViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        //Loads the auto-update possibilities.
        ViewModel = AutoUpdate.Load();
    }
}
