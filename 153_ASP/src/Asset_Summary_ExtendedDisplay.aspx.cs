/*
 * Loads the extended display record linked to the asset through tblAssetCustom, but only when the
 * productivity displays feature toggle is on, and maps that row onto a public model.
 */
using System.Data;
using System.Reflection;
using System.Web.Profile;
using Miletra.FeatureToggles;
using LS;
using LS.Enums;
using LS.Models;

public class Asset_Summary_ExtendedDisplay : LS.NoViewStatePage
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.DeviceReadAccess);

        // AssetID is parsed before the toggle check, so a missing or non-numeric value throws even
        // when the feature is off.
        int assetId = int.Parse(Request["AssetID"]);

        if (FeatureTogglesProvider.IsProductivityDisplaysEnabled)
        {
            DataTable dataTable = DB.ExecuteDataset(@"SELECT tblExtendedDisplayUni.* FROM tblExtendedDisplayUni
                        INNER JOIN tblAssetCustom ON tblAssetCustom.ExtendedDisplayUniId = tblExtendedDisplayUni.ExtendedDisplayUniId
                        WHERE tblAssetCustom.AssetID = @AssetId",
                                                              true,
                                                              DB.NewDBParameter("@AssetId", assetId));

            // With no linked row, or with the toggle off, ExtendedDisplay stays null; when several
            // rows match, only the first is mapped.
            if (dataTable.Rows.Count > 0)
            {
                ExtendedDisplay = Utils.DataRowToObject<ExtendedDisplay>(dataTable.Rows[0], (PropertyInfo[]) null);
            }
        }

    }

    public ExtendedDisplay ExtendedDisplay;
    
    protected new DefaultProfile Profile => (DefaultProfile)Context.Profile;

    protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;
}
