/*
 * Works out the asset's picture path and whether that file exists, and loads the groups the asset
 * belongs to, ordered by group id, into public fields.
 */
using System;
using System.Data;
using System.IO;
using System.Web.Profile;
using LS.Enums;

/// <summary>
/// Summary description for Asset_Summary_GroupAndPicture.
/// </summary>
public class Asset_Summary_GroupAndPicture : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.DeviceReadAccess);

        AssetId = int.Parse(Request["AssetID"]);

        // For AssetID 42 the path is assetpictures\42.jpg, which is checked on disk under the
        // folder two levels above the current request's path.
        Showfilename = "assetpictures\\" + AssetId + ".jpg";
        FileExists = File.Exists(Server.MapPath(@"..\..\" + Showfilename));

        DsGroups = LS.DB.ExecuteDataset(@"SELECT tblAssetGroups.AssetGroup, tblAssetGroups.AssetGroupID
                    FROM tblAssetGroupLink INNER JOIN tblAssetGroups ON tblAssetGroupLink.AssetGroupID = tblAssetGroups.AssetGroupID
                    WHERE (tblAssetGroupLink.AssetID = @assetid) ORDER BY tblAssetGroups.AssetGroupID", true, LS.DB.NewDBParameter("@assetid", AssetId));
    }
    
    public DataTable DsGroups = new DataTable();
    
    public int AssetId;
    public string Showfilename;
    public bool FileExists;
    
    protected new DefaultProfile Profile => (DefaultProfile)Context.Profile;

    protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;
}
