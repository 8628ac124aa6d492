/*
 * Checks website access, then loads the nav bar view model; each page instance also builds its own
 * cloud configuration controller over a new repository.
 */
using System;
using LS.Controllers;
using LS.DAL;
using LS.WS;
using LS.Models.ViewModels;

public partial class MainMaster_NavBar : LS.NoViewStatePage
{
    public CloudConfigurationController cloudConfigurationController = new CloudConfigurationController(new CloudConfigurationRepository());
    public NavBarViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.General.CheckWebsiteAccess();
        ViewModel = NavBar.Load();
    }
}
