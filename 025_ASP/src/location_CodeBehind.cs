/*
 * Fills an asset location view through AssetPageActions.LoadLocation. That call receives the asset
 * data table, the relation offset text and the parent asset id by ref and may replace each of
 * them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using LS;
using LS.WS;
using LS.Enums;
using LS.DAL;

public partial class location:LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    public DataTable assetdata = new DataTable();
    /// <summary>
    /// Keeps this default if LoadLocation leaves it unchanged.
    /// </summary>
    public string relationoffset = "0;0";
    public int ParentAssetId;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        // Only general website access is checked before loading, not a specific permission.
        AssetPageActions.LoadLocation(sender, e, ref assetdata, ref relationoffset, ref ParentAssetId);
    }
}
