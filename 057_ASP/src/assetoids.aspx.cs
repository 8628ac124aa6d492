/*
 * Backs an asset page whose Page_Load does nothing; the markup reads the cached License and the
 * typed Profile, ApplicationInstance and Master members.
 */
using LS;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS.Models.vCenter;
using LS.Enums;
using System.Web.SessionState;
using ASP;

public class assetOIDs : NoViewStatePage, IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {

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
            // The cast throws InvalidCastException if the page runs under a master page of another
            // type.
            return ((asset_master)(base.Master));
        }
    }

    /// <summary>
    /// Fetched from the cache when the page object is created, before Page_Load runs.
    /// </summary>
    public License License = (License)LS.Controllers.CacheController.GetFromCache(CacheItem.License);
}
