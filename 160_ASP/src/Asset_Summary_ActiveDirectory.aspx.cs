/*
 * Fetches the Active Directory data of one asset for its summary page by running Web50GetAD with
 * the AssetID query value, after a Read permission check.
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

public partial class Asset_Summary_ActiveDirectory : NoViewStatePage {
    public DataTable DsActiveDirectory = new DataTable();

    protected void Page_Load(object sender, System.EventArgs e) {
        User.Current().CheckRoleRedirect(Permission.Read);
        // int.Parse throws when AssetID is missing or not a number, so no query runs without a
        // numeric id.
        int assetId = int.Parse(Request["AssetID"]);

        DsActiveDirectory = DB.ExecuteObject(@"Web50GetAD", true, DB.NewDBParameter("@comp", assetId));
    }
}
