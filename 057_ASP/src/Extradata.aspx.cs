/*
 * Backs an asset page whose Page_Load is empty; the markup takes its data from the cached License
 * field and the typed Profile, ApplicationInstance and Master members.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;
using LS.Enums;
using LS.Controllers;
using System.Web.SessionState;
using ASP;

public partial class Extradata : LS.NoViewStatePage, IRequiresSessionState
{

    /// <summary>
    /// Read from the cache when the page object is constructed, so it is already set before any
    /// page event runs.
    /// </summary>
    public License License = (License)CacheController.GetFromCache(CacheItem.License);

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

    }
}
