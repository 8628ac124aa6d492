/*
 * Loads one asset's volumes into a public table, resolving the asset from uid when given and
 * otherwise reading AssetID.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS;

public partial class Asset_Summary_SshVolumes : Page
{
    public DataTable DsSSHvolumes;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!String.IsNullOrEmpty(Request.QueryString["uid"]))
        {
            int iAssetid = Convert.ToInt32(Asset.GetAssIDFromUID(Request.QueryString["uid"]));
            DsSSHvolumes = DB.FetchAssetVolumes(iAssetid);
        }
        else
        {
            // Convert.ToInt32 returns 0 when AssetID is also absent, rather than throwing.
            int iAssetid = Convert.ToInt32(Request.QueryString["AssetID"]);
            DsSSHvolumes = DB.FetchAssetVolumes(iAssetid);
        }
    }
}
