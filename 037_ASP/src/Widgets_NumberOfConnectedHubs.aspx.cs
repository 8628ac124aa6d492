/*
 * Connected hubs counter: after the InventoryReports check, Count is set to the number of hub
 * links the controller returns with Connected status, and it is shown next to Text.
 */
using System;
using System.Web;
using LS;
using LS.Controllers.HubLinkOverview;
using LS.DAL.HubLink;
using LS.Models.HubLink;
using LS.Services.Abstracts;

public partial class Widgets_NumberOfConnectedHubs : BaseControl
{
    private HubLinkController _hubLinkController = new HubLinkController(new HubLinkRepository());
    public string Text = "Active discovery hubs";
    public int Count;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.InventoryReports);
        Count = _hubLinkController.GetHubLinksByStatus(HubLinkStatus.Connected).Count;
    }
}
