/*
 * Backs the asset location page. After the website access check, AssetPageActions.LoadLocation
 * fills the asset data table, the relation offset and the parent asset id through ref parameters
 * for the markup to read.
 */
using System;
using System.Data;
using LS;
using LS.WS;
using LS.Controllers;
using LS.Enums;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using ASP;

public class location : NoViewStatePage, IRequiresSessionState, IReadOnlySessionState

{
    public DataTable assetdata = new DataTable();
    /// <summary>
    /// Keeps its default of "0;0", and ParentAssetId keeps 0, if the load does not assign them.
    /// </summary>
    public string relationoffset = "0;0";
    public int ParentAssetId;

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

        // Runs before the load, so the data is fetched only after the access check.
        LS.User.Current().CheckUserWebsiteAccess();
        AssetPageActions.LoadLocation(sender, e, ref assetdata, ref relationoffset, ref ParentAssetId);
    }
}
