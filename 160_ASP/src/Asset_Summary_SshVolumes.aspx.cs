/*
 * Loads disk partition data for one asset only when the passed query value is 1. Otherwise
 * DsSSHvolumes stays an empty table.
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

public partial class Asset_Summary_SshVolumes : NoViewStatePage {

    public DataTable DsSSHvolumes = new DataTable();

    protected void Page_Load(object sender, System.EventArgs e) {
        User.Current().CheckRoleRedirect(Permission.Read);

        var assetId = int.Parse(Request["AssetID"]);
        var assetType = int.Parse(Request["type"]);
        // AssetID, type and passed must all be numeric, or int.Parse throws before anything is
        // loaded.
        var passed = int.Parse(Request["passed"]);

        if (passed == 1)
            DsSSHvolumes = DB.ExecuteObject(@"web50hwlinuxDiskpartition", true,DB.NewDBParameter("@AssetID", assetId));
    }

}
