/*
 * Builds the view model for the remote service configuration page. Once the MANAGE_ECHO check has
 * run, the model is filled from three sources: the agent relay config, the general config and a
 * cached query of scan servers sorted by name.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.Enums;
using LS.DAL;
using LS.Controllers;
using LS.WS.Exclude;
using LS.Exceptions;
using LS.CF;
using LS.Models.ViewModels;

public partial class Scanning_Echo_RemoteServiceConfiguration : NoViewStatePage
{
    public EchoViewModel ViewModel { get; set; }
    public License License { get; set; }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Unlike field initializers, these assignments run on each Page_Load. Both properties are
        // null until that point.
        ViewModel = new EchoViewModel();
        License = (License)CacheController.GetFromCache(CacheItem.LICENSE);
        User CurrentUser = LS.User.Current();

        CurrentUser.CheckRoleRedirect(Permission.MANAGE_ECHO);

        LsAgentController lsAgentController = new LsAgentController(new LsAgentRepository());
        ConfigController controller = new ConfigController(new ConfigRepository());

        ViewModel.RelayConfig = lsAgentController.GetLsAgentRelayConfig();
        // An empty key array is passed, so GetConfig receives no names to filter by.
        ViewModel.Config = controller.GetConfig(new string[] { });
        ViewModel.Scanservers = DB.GetDataFromCache(false, 30, "Web60scanServers", "SELECT * FROM tsysASServers ORDER BY Servername");
    }
}
