/*
 * Loads relation data for one asset, named by the AssetID request value, into public lists after
 * checking read permission. Parent, child and user relations come from one controller backed by a
 * repository, while the asset relation types are fetched on every load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MiletraFramework;
using System.Data.SqlClient;
using LS.DAL;
using LS;
using LS.Models;
using LS.Models.Assets;
using LS.Helpers;
using LS.Models.Users;
using LS.Enums;
using LS.Controllers;

public partial class Asset_Relations_EditRelations : LS.NoViewStatePage
{
    /// <summary>
    /// Initialised empty so these lists stay non-null when AssetID is missing or not an integer.
    /// </summary>
    public List<AssetRelation> AssetRelationsChildren = new List<AssetRelation>();
    public List<AssetRelation> AssetRelationsParents = new List<AssetRelation>();
    public List<AssetUserRelation> UserRelations = new List<AssetUserRelation>();
    public List<AssetRelationType> AssetRelationTypes ;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before any data access, so the permission check comes first.
        User.Current().CheckRoleRedirect(Permission.Read);
        
        var assetRelationController = new AssetRelationController(new AssetRelationRepository());
        int assetID;
        // A missing or non-numeric AssetID skips all three lookups and leaves the lists empty.
        if (int.TryParse(Request["AssetID"], out assetID)) 
        {
             AssetRelationsParents = assetRelationController.GetParentRelations(assetID);
             AssetRelationsChildren = assetRelationController.GetChildRelations(assetID);
             UserRelations = assetRelationController.GetAssetUserRelations(assetID, RelationType.Any, true, "");
        }

        // Loaded whether or not AssetID parsed, so relation types are available even without an
        // asset.
        AssetRelationTypes = assetRelationController.GetAssetRelationTypes(RelationType.Asset);     

    }
}
