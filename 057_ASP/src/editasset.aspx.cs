/*
 * Backs the asset edit page. After the AssetMgmt permission check, EditAsset.Load fills the group,
 * state, asset type, scan server, manufacturer and model collections and the asid value through
 * ref parameters, and the markup then reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers;
using LS.Enums;
using LS.WS;
using System.Web.SessionState;
using System.Data;
using ASP;

public class editasset : NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{
    /// <summary>
    /// These start as empty tables and lists, so the markup finds empty collections rather than
    /// null unless the load replaces them.
    /// </summary>
    public DataTable DsAllGroups = new DataTable();
    public DataTable DsAssetTypes = new DataTable();
    public DataTable DsGroups = new DataTable();
    public DataTable DsStatelist = new DataTable();
    public DataTable DsScanservers = new DataTable();
    public List<string> DsManufacturers = new List<string>();
    public List<string> DsModels = new List<string>();
    public int Tel;
    public int asid;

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
        // Requires AssetMgmt rather than the AssetAccess permission the other asset pages check,
        // and runs before any data is loaded.
        LS.User.Current().CheckRoleRedirect(Permission.AssetMgmt);
        EditAsset.Load(sender, e, ref DsGroups, ref DsStatelist, ref DsAllGroups, ref DsAssetTypes, ref DsScanservers, ref asid, ref DsManufacturers, ref DsModels);
    }
}
