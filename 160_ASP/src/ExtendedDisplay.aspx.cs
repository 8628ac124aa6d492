/*
 * Loads the newest display-info row for the session's current asset into ExtendedDisplay, but only
 * when the productivity displays toggle is on. A failed query, an empty result or a missing
 * session leaves ExtendedDisplay null.
 */
using Miletra.FeatureToggles;
using LS;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Asset_Summary_ExtendedDisplay : LSPage
{
    public LS.Models.Assets.ExtendedDisplay ExtendedDisplay;

    protected void Page_Load(object sender, EventArgs e)
    {
        LSSessionDTO dto = this.CurrentLSSessionDto;

        if (!Miletra.FeatureToggles.FeatureTogglesProvider.IsProductivityDisplaysEnabled) return;

        try
        {
            // Single quotes are doubled to keep the key inside the SQL literal. Rows come newest
            // scan first, so Rows[0] is the latest, and an empty result throws into the catch.
            ExtendedDisplay = new LS.Models.Assets.ExtendedDisplay(Database.GetDataTable(
              "SELECT * FROM [DSparameterswormdisplaysinfo] WHERE assetkey0='" + (dto.CurrentAssetKey ?? string.Empty).Replace("'", "''")
              + "' ORDER BY [scantime] DESC").Rows[0]);
        }
        catch
        {
            ExtendedDisplay = null;
        }
    }
}
