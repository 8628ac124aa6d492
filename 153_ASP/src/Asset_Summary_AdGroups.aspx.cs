/*
 * Loads the Active Directory groups of the asset named by the AssetID query value into a public
 * list, after a device-read permission check. The list starts empty, so it is not null before
 * Page_Load assigns it.
 */
using System;
using System.Collections.Generic;
using System.Web.Profile;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.ActiveDirectory;

/// <summary>
/// Summary description for Asset_Summary_AdGroups.
/// </summary>
public class Asset_Summary_AdGroups : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.DeviceReadAccess);
        int assetId = int.Parse(Request["AssetID"]);
        AdGroups = new ActiveDirectoryController(new ActiveDirectoryRepository()).GetAssetAdGroups(assetId);
    }

    public List<AdGroup> AdGroups = new List<AdGroup>();
    
    protected new DefaultProfile Profile => (DefaultProfile)Context.Profile;

    protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;
}
