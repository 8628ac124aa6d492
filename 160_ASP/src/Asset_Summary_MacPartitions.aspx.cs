/*
 * Loads every column of tblMacPartitions for the asset in the AssetID query value, after a Read
 * permission check.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;
using LS.Enums;
using LS.Controllers;
using LS.DAL;

public partial class Asset_Summary_MacPartitions : NoViewStatePage {
    public DataTable DsMacPartition = new DataTable();

    protected void Page_Load(object sender, System.EventArgs e) {
        User.Current().CheckRoleRedirect(Permission.Read);
        int assetId = int.Parse(Request["AssetID"]);

        // With SELECT *, the columns available to the page follow the table's current schema.
        DsMacPartition = DB.ExecuteDataset(@"SELECT * FROM tblMacPartitions WHERE assetid = @assetid", true, DB.NewDBParameter("@assetid",  assetId));
    }
}
