using System;
using ASP;
using LS;
using LS.Controllers;
using LS.Enums;
using LS.WS;

/// <summary>
/// Asset exchange page. Only users with the AssetAccess permission can open it. The license is read
/// from the cache when the page is constructed, so it is ready before Page_Load runs.
/// </summary>
public class AssetExchange : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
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

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.AssetAccess);
    }

    // The vars below are public to be accessible from the aspx page
    public License License = (License)CacheController.GetFromCache(CacheItem.License);        
}
