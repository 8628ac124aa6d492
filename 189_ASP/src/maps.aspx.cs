/*
 * Map page that checks ViewAssets and, for an existing asset identified by AssetID, loads its
 * name, description and 48-pixel type icon for the markup.
 */
using System;
using System.Data;
using LS;
using LS.Enums;

public partial class Maps : NoViewStatePage
{
    public DataTable assetdata = new DataTable();

    public string description = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.ViewAssets);
        // Nothing is loaded when AssetID is missing or empty, or new=1.
        if (Request["AssetID"] != null && Request["AssetID"] != "" && Request["new"] != "1")
        {
            assetdata = DB.ExecuteDataset("SELECT tblAssets.AssetName, tblAssets.Description, tsysAssetTypes.AssetTypeIcon48 FROM tblAssets INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType WHERE (tblAssets.AssetID = @id)", true, DB.NewDBParameter("@id", Request["assetid"]));
        }
    }
}
