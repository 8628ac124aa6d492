/*
 * Loads the hub links with Approved status on each page load and exposes them through a public
 * list property.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers.HubLinkOverview;
using LS.DAL.HubLink;
using LS.Models.HubLink;

public partial class configuration_HubLinkOverview_ApprovedHubLinks : Page
{
    private readonly HubLinkController _hubLinkController = new HubLinkController(new HubLinkRepository());
    public List<HubLink> ApprovedHubLinks { get; set; }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Also runs on postbacks, so the list is fetched again for every request.
        ApprovedHubLinks = _hubLinkController.GetHubLinksByStatus(HubLinkStatus.Approved);
    }
}
