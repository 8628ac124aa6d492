/*
 * Prepares a page listing the applications recorded for one device, found by the assetId request
 * value. Page_Load runs the read-only assets role check first, then fills License from cache and
 * fills the application list through a controller built on a new repository for each request.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Models.Agent;
using LS.Models.Asset;
using LS.Models.Groups;
using System.Web.SessionState;
using LS.Models.VMwareWorkspaceOneUem;
using LS.Controllers;
using LS.Controllers.VMwareWorkspaceOneUem;
using LS.Enums;
using LS.Models.License;
using LS.DAL.VMwareWorkspaceOneUem;
using LS.IDAL.VMwareWorkspaceOneUem;

public partial class Asset_VMwareWorkspaceOneUEM_Applications : LS.NoViewStatePage
{
    public LS.License License;
    public List<VMwareWorkspaceOneUemApplication> VMwareWorkspaceOneUEMApplications;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.AssetsReadOnly);

        // int.Parse throws when assetId is absent or not a whole number, so such a request fails
        // before any lookup.
        var assetId = int.Parse(Request["assetId"]);
        License = (LS.License)CacheController.GetFromCache(CacheItem.License);
        var controller = new VMwareWorkspaceOneUemController(new VMwareWorkspaceOneUemRepository());
        VMwareWorkspaceOneUEMApplications = controller.GetVMwareWorkspaceOneUEMApplicationsForDeviceByAssetId(assetId);
    }
}
