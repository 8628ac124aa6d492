/*
 * Counts hub links whose status is Connected, after the Enduser role redirect check. A controller
 * over a fresh repository is created for each control instance.
 */
using System;
using LS;
using LS.Enums;
using LS.Controllers.HubLinkOverview;
using LS.DAL.HubLink;
using LS.Models;
using LS.Models.HubLink;

public partial class Widgets_NumberOfConnectedHubs : BaseControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.Enduser);
        // Count is the size of the returned collection, so it is 0 when no hub is connected.
        Count = _hubLinkController.GetHubLinksByStatus(HubLinkStatus.Connected).Count;
    }

    public string Text = "Active discovery hubs";
    public int Count;
    private HubLinkController _hubLinkController = new HubLinkController(new HubLinkRepository());
}
