/*
 * Reads the asset's Lastseen value for an availability view after checking website access and the
 * ViewAssetAvailability permission. The remaining fields are fixed integer settings for the
 * markup.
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
using Enums = LS.Enums;


public partial class uptime:LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        LS.User.Current().CheckRoleRedirect(Enums.Permission.ViewAssetAvailability);
 
        // The asset id is bound as @p1; if no asset matches, DsAsset has no rows.
        DsAsset = LS.DB.ExecuteDataset("SELECT Lastseen FROM tblAssets WHERE AssetID = @p1", true,
            LS.DB.NewDBParameter("@p1", Request["AssetID"]));
    }

    /// <summary>
    /// Nothing in this code changes these values, so the markup always sees these initial values.
    /// </summary>
    public int minutesPerPixel = 2;
    public int minutesPerPixelMonth = 2;
    public int heightCalendarrows = 23;
    public int heightCalendarrowsMonth = 23;
    public DataTable DsAsset = new DataTable();
}
