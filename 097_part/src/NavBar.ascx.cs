/*
 * Checks website access, then loads the navigation bar view model.
 */
using System.Web.SessionState;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Models.ViewModels;

public partial class MainMaster_NavBar : NoViewStatePage, IRequiresSessionState
{
    /// <summary>
    /// A new controller, with its own repository, is built each time the control is created,
    /// whether or not Page_Load succeeds.
    /// </summary>
    public CloudConfigurationController cloudConfigurationController = new CloudConfigurationController(new CloudConfigurationRepository());

    public NavBarViewModel ViewModel;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        General.CheckWebsiteAccess();
        ViewModel = WS.NavBar.Load();
    }
}
