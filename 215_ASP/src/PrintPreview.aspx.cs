/*
 * Print preview page. After the Webinventory check, it loads one asset's name, description and
 * LastSeen into assetdata when type is location; relationoffset is a fixed string for the markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Enums;

public partial class PrintPreview : LS.NoViewStatePage
{
    public DataTable assetdata = new DataTable();
    public String relationoffset = "0;0";
    protected void Page_Load(object sender, EventArgs e) {
        User.Current().CheckRoleRedirect(Permission.Webinventory);

        // For any other type, assetdata stays the empty DataTable. AssetID is passed as an SQL
        // parameter rather than placed in the query text.
        if (Request["type"] == "location") {
            assetdata = DB.ExecuteDataset(@"SELECT tblAssets.AssetName, tblAssets.Description, LastSeen 
                                            FROM tblAssets WHERE (tblAssets.AssetID = @assetId)", DB.NewDBParameter("@assetId", Request["AssetID"]));
        }
    }
}
