/*
 * Checks website access, then loads the menu notifications view model exposed to the page.
 */
using System;
using LS.Models.ViewModels;
using LS.WS;

public partial class MainMaster_MenuNotifications : LS.NoViewStatePage
{
    public MenuNotificationsViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.General.CheckWebsiteAccess();
        ViewModel = MenuNotifications.Load();
    }
}
