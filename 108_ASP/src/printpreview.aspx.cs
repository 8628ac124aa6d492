/*
 * Gets data for a print preview. After the website access check it loads one asset's name,
 * description and last-seen time, but only for location previews.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;
using LS.Enums;
using System.Data;
using LS.WS;

public partial class PrintPreview : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    public DataTable assetdata = new DataTable();
    /// <summary>
    /// This page never changes the value.
    /// </summary>
    public string relationoffset = "0;0";

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        // For any other type, assetdata stays an empty DataTable.
        if (Request["type"] == "location")
        {
            // AssetID is passed as a parameter, not joined into the SQL text.
            assetdata = DB.ExecuteDataset(@"SELECT tblAssets.AssetName, tblAssets.Description, LastSeen 
                                            FROM tblAssets WHERE (tblAssets.AssetID = @assetId)", DB.NewDBParameter("@assetId",Request["AssetID"]));
        }
    }
}
