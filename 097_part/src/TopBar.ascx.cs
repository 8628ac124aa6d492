/*
 * Loads the top bar view model on each page load, with no website access check first.
 */
using System;
using System.Web.SessionState;
using LS;
using LS.Models.ViewModels;

public partial class MainMaster_TopBar : NoViewStatePage, IRequiresSessionState
{
    public TopBarViewModel ViewModel;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        ViewModel = WS.TopBar.Load();
    }
}
