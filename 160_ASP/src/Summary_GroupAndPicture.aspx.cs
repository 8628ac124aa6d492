/*
 * Builds the picture path of one asset, checks whether that file exists on disk, and loads the
 * groups the asset is linked to, ordered by group ID.
 */
#region

using System;
using System.Data;
using System.IO;

#endregion

public partial class Asset_Summary_GroupAndPicture : LS.NoViewStatePage
{
    public DataTable DsGroups = new DataTable();
    public int AssetId;
    public string Showfilename;
    public bool FileExists;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Normal);

        AssetId = int.Parse(Request["AssetID"]);
        // For AssetID 42 this gives assetpictures\42.jpg; the existence check on the next line
        // maps that path two directories above the current request path, while Showfilename itself
        // stays relative.
        Showfilename = "assetpictures\\" + AssetId + ".jpg";
        FileExists = File.Exists(Server.MapPath("..\\..\\" + Showfilename));
        
        DsGroups = LS.DB.ExecuteDataset(@"SELECT tblAssetGroups.AssetGroup, tblAssetGroups.AssetGroupID
                    FROM tblAssetGroupLink INNER JOIN tblAssetGroups ON tblAssetGroupLink.AssetGroupID = tblAssetGroups.AssetGroupID
                    WHERE (tblAssetGroupLink.AssetID = @assetid) ORDER BY tblAssetGroups.AssetGroupID",
            true, LS.DB.NewDBParameter("@assetid", AssetId));
    }
}
