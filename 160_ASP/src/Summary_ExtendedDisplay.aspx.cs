/*
 * Loads the extended display that tblAssetCustom links to one asset, but only when the
 * productivity-displays feature toggle is on; with the toggle off or no linked row,
 * ExtendedDisplay stays null.
 */
#region

using System;
using Miletra.FeatureToggles;
using LS;
using LS.Models;

#endregion

public partial class Asset_Summary_ExtendedDisplay : NoViewStatePage
{
    public ExtendedDisplay ExtendedDisplay;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.Normal);

        var assetId = int.Parse(Request["AssetID"]);

        if (FeatureTogglesProvider.IsProductivityDisplaysEnabled)
        {
            var dt = DB.ExecuteDataset(
                @"SELECT tblExtendedDisplayUni.* FROM tblExtendedDisplayUni
                        INNER JOIN tblAssetCustom ON tblAssetCustom.ExtendedDisplayUniId = tblExtendedDisplayUni.ExtendedDisplayUniId
                        WHERE tblAssetCustom.AssetID = @AssetId", true,
                DB.NewDBParameter("@AssetId", assetId));

            // Only the first matching row is mapped to the object; any further rows are ignored.
            if (dt.Rows.Count > 0)
            {
                ExtendedDisplay = Utils.DataRowToObject<ExtendedDisplay>(dt.Rows[0]);
            }
        }
    }
}
