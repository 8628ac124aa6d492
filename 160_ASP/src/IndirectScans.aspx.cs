/*
 * Loads one asset's indirect scans into a protected field, using the numeric AssetID query value
 * when present and otherwise resolving the asset ID from the uid value.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using LS;
using LS.Extensions;
using LS.Models;
using LS.Enums;

public partial class Asset_Summary_IndirectScans : Page // DO NOT CHANGE INHERITANCE => SUMMARYPAGES
{
    /// <summary>
    /// Null until Page_Load assigns it.
    /// </summary>
    protected List<IndirectScan> IndirectScans;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!String.IsNullOrEmpty(Request.QueryString["AssetID"]))
        {
            // A non-numeric AssetID makes int.Parse throw.
            int iAssetID = int.Parse(Request.QueryString["AssetID"]);
            IndirectScans = DB.RetrieveIndirectScans(iAssetID);
        }
        else
        {
            string sUid = Request.QueryString["uid"];
            int iAssetID = LS.Asset.GetAssIDFromUID(sUid);
            IndirectScans = DB.RetrieveIndirectScans(iAssetID);
        }
    }
}
