/*
 * Loads the Active Directory groups of one asset, picked by the AssetID request value, into a
 * public list; the list stays empty until Page_Load replaces it with the controller's result.
 */
#region

using System;
using System.Collections.Generic;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Models.ActiveDirectory;

#endregion

public partial class Asset_Summary_AdGroups : NoViewStatePage
{
    public List<AdGroup> AdGroups = new List<AdGroup>();

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.Normal);

        // int.Parse throws if AssetID is missing or not numeric, so the page fails before any
        // lookup runs.
        var assetId = int.Parse(Request["AssetID"]);
        ActiveDirectoryController activeDirectoryController = new ActiveDirectoryController(new ActiveDirectoryRepository());
        AdGroups = activeDirectoryController.GetAssetAdGroups(assetId);
    }
}
