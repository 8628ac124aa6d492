/*
 * Loads the top bar view model into a public field on every page load.
 */
using System;
using LS.WS;
using LS.Models.ViewModels;


public partial class MainMaster_TopBar : LS.NoViewStatePage
{
    public TopBarViewModel ViewModel;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        ViewModel = TopBar.Load();
    }
}
