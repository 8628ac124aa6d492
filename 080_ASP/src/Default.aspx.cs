/*
 * Loads the data for the page that shows agent groups. The current user is checked against the
 * MANAGE_ECHO permission, then an LsAgentController backed by a new LsAgentRepository fills the
 * groups on the view model.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Models.ViewModels;
using LS.Enums;
using LS.Controllers;
using LS.CF;
using LS.WS.Exclude;
using LS.Exceptions;
using LS.DAL;

public partial class Scanning_Echo_Default : NoViewStatePage
{
    public EchoViewModel ViewModel = new EchoViewModel();
    /// <summary>
    /// The value is read from the cache when the page object is built, before Page_Load runs. A
    /// cached item that is not a License throws InvalidCastException here.
    /// </summary>
    public License License = (License)CacheController.GetFromCache(CacheItem.LICENSE);

    protected void Page_Load(object sender, EventArgs e)
    {
        User CurrentUser = LS.User.Current();

        CurrentUser.CheckRoleRedirect(Permission.MANAGE_ECHO);

        LsAgentController c = new LsAgentController(new LsAgentRepository());

        ViewModel.EchoAssetGroups = c.GetLsAgentGroups();
    }
}
