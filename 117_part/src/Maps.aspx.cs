/*
 * Checks the asset overview permission, then, when an AssetID is given and new is not 1, loads
 * that asset's name, description and type icon into assetdata; otherwise assetdata stays an empty
 * table.
 */
using System;
using System.Data;
using System.Web.UI;
using LS;
using LS.Enums;

public partial class Maps : NoViewStatePage
{
    public DataTable assetdata = new DataTable();
    public string description = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.AssetOverview);

        if (Request["AssetID"] != null && Request["AssetID"] != "" && Request["new"] != "1")
        {
            // Request lookups ignore case, so assetid reads the same value checked above as
            // AssetID.
            assetdata = DB.ExecuteDataset("SELECT tblAssets.AssetName, tblAssets.Description, tsysAssetTypes.AssetTypeIcon48 FROM tblAssets INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType WHERE (tblAssets.AssetID = @id)", true,
                DB.NewDBParameter("@id", Request["assetid"]));
        }
    }
}
