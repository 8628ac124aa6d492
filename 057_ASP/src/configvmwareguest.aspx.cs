/*
 * Loads the virtual machine record for the asset id in the query string so that the page markup
 * can show its configuration.
 */
using System;
using System.Linq;
using System.Web.UI;
using LS;
using LS.Controllers.vCenter;
using LS.DAL;
using LS.Models.vCenter;
using LS.Enums;
using System.Web.SessionState;
using ASP;

public class Configvmwareguest : NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{
    public VirtualMachine VirtualMachine;

    protected void Page_Load(object sender, EventArgs e)
    {
        // A new controller with a new repository is created on each load.
        VCenterGuestController vCenterGuestController = new VCenterGuestController(new VmwareRepository());
        // int.Parse throws when assetid is missing, not numeric or outside the Int32 range, so the
        // page fails rather than showing an empty guest.
        VirtualMachine = vCenterGuestController.GetGuestByAssetId(int.Parse(Request["assetid"]));
    }

    new protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    new protected global_asax ApplicationInstance
    {
        get
        {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }

    /// <summary>
    /// Gets the Master property from the assetmaster page and casts as the corresponding strongly-typed master page.
    /// </summary>
    public new asset_master Master
    {
        get
        {
            return ((asset_master)(base.Master));
        }
    }
}
