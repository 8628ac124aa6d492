/*
 * Loads one asset's keyboard layouts into a protected list, taking the asset ID from the AssetID
 * query value or, when that is empty or absent, resolving it from uid.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using LS;
using LS.Extensions;
using LS.Models;
using LS.Enums;

public partial class Asset_Summary_KeyboardLayouts : Page
{
    /// <summary>
    /// Empty until Page_Load replaces it, so it is not null beforehand.
    /// </summary>
    protected List<KeyboardLayout> KeyboardLayouts = new List<KeyboardLayout>();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!String.IsNullOrEmpty(Request.QueryString["AssetID"]))
        {
            int iAssetID = int.Parse(Request.QueryString["AssetID"]);
            KeyboardLayouts = DB.RetrieveAssetKeyboardLayouts(iAssetID);
        }
        else
        {
            string sUid = Request.QueryString["uid"];
            int iAssetID = Asset.GetAssIDFromUID(sUid);
            KeyboardLayouts = DB.RetrieveAssetKeyboardLayouts(iAssetID);
        }
    }
}
