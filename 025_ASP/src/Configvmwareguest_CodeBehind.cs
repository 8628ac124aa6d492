/*
 * Finds the vCenter virtual machine tied to the assetid request value through a
 * VCenterGuestController over a VmwareRepository and exposes it as VirtualMachine; this code makes
 * no permission check.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models;

using LS.Models.vCenter;
using LS.DAL.vCenter;
using LS.Controllers.vCenter;

public partial class Configvmwareguest : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        var vcenterGuestController = new VCenterGuestController(new VmwareRepository());
        // int.Parse throws if assetid is missing or is not an integer, so a bad request fails here
        // instead of returning no guest.
        VirtualMachine = vcenterGuestController.GetGuestByAssetId(int.Parse(Request["assetid"]));
    }
    public VirtualMachine VirtualMachine;
}
