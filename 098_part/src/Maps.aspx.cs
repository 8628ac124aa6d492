/*
 * Checks that the user holds read-only asset rights, then, when AssetID is given and new is not 1,
 * loads that asset's name, description and type icon.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using System.Data;
using LS.Models;

public partial class Maps : LS.NoViewStatePage
{
    public DataTable assetdata = new DataTable();
    public string description = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Enums.Permission.AssetsRO);
        // Without a usable AssetID, or with new=1, assetdata stays the empty table created with
        // the page.
        if (Request["AssetID"] != null && Request["AssetID"] != "" && Request["new"] != "1")
        {
            assetdata = DB.ExecuteDataset("SELECT tblAssets.AssetName, tblAssets.Description, tsysAssetTypes.AssetTypeIcon48 FROM tblAssets INNER JOIN " +
                "tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType WHERE (tblAssets.AssetID = @id)", true, DB.NewDBParameter("@id", Request["assetid"]));
        }
    }
}
