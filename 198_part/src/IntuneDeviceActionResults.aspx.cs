/*
 * On load, the page checks the Assets permission, takes the license from the cache and reads an
 * asset id from the request. It then fetches that device's Intune action results into public
 * fields that the page markup can read.
 */
using System;
using System.Collections.Generic;
using System.Web;
using LS.Models.Intune;
using LS.Controllers.Intune;
using LS.DAL;

public partial class Asset_Intune_SummarySections_IntuneDeviceActionResults : LS.NoViewStatePage
{
    public LS.License License;

    public List<IntuneDeviceActionResult> ActionResults;

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    public new ASP.asset_master Master
    {
        get
        {
            return ((ASP.asset_master)(base.Master));
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // This check runs before anything is loaded from the cache or the repository.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Assets);

        License = (LS.License) LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);

        IntuneController c = new IntuneController(new IntuneRepository());
        // int.Parse throws if assetID is absent or not an integer.
        int assetId = int.Parse(Request["assetID"]);
        this.ActionResults = c.GetDeviceActionResultsForDeviceByAssetId(assetId);
    }
}
