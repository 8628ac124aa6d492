/*
 * Runs the website access check first, then loads the menu notifications view model that the
 * control exposes publicly.
 */
using System;
using System.Web.SessionState;
using LS;
using LS.Models;
using LS.Models.ViewModels;

public partial class MainMaster_MenuNotifications : NoViewStatePage, IRequiresSessionState
{
    public MenuNotificationsViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();

        ViewModel = WS.MenuNotifications.Load();
    }
}
