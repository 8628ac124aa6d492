/*
 * After the website access check, loads one asset's name, description and LastSeen into assetdata
 * when type is location; otherwise assetdata stays empty.
 */
using LS;
using System;
using System.Data;
using System.Web.SessionState;

public partial class PrintPreview : LS.NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{
    public DataTable assetdata = new DataTable();
    public string relationoffset = "0;0";

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckUserWebsiteAccess();
        if (Request["type"] == "location")
        {
            // AssetID is bound as a parameter, not spliced into the SQL text.
            assetdata = DB.ExecuteDataset(@"SELECT tblAssets.AssetName, tblAssets.Description, LastSeen 
                                            FROM tblAssets WHERE (tblAssets.AssetID = @assetId)", DB.NewDBParameter("@assetId", Request["AssetID"]));
        }
    }
}
