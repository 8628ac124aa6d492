/*
 * Builds an edit page for one asset's relations. After the Edit permission check, it reads the
 * AssetID request value and loads that asset's parent, child and user relations, plus the
 * asset-to-asset relation types, into public lists for the page markup.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.Assets;

public partial class Asset_Relations_EditRelations : LS.NoViewStatePage
{
    /// <summary>
    /// These start empty, so the markup still gets empty lists when AssetID is missing or not an
    /// integer.
    /// </summary>
    public List<AssetRelation> AssetRelationsChildren = new List<AssetRelation>();
    public List<AssetRelation> AssetRelationsParents = new List<AssetRelation>();
    public List<AssetUserRelation> UserRelations = new List<AssetUserRelation>();
    public List<AssetRelationType> AssetRelationTypes;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Edit);

        var assetRelationController = new AssetRelationController(new AssetRelationRepository());

        int assetId;

        if(int.TryParse(Request["AssetID"], out assetId))
        {
            AssetRelationsParents = assetRelationController.GetParentRelations(assetId);
            AssetRelationsChildren = assetRelationController.GetChildRelations(assetId);
            this.UserRelations = assetRelationController.GetAssetUserRelations(assetId);
        }

        // Runs whether or not AssetID parsed.
        AssetRelationTypes = assetRelationController.GetAssetRelationTypes(RelationType.Asset_to_Asset);
    }
}
