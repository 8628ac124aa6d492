/*
 * Checks that the current user may change assets, then loads an asset's parent, child and user
 * relations, plus the relation types, into public lists for the page markup.
 */
using LS;
using LS.Controllers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using LS.DAL;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Models.Assets;

public partial class Asset_Relations_EditRelations : NoViewStatePage
{
    /// <summary>
    /// These start empty, so the markup can still enumerate them when AssetID is missing or not an
    /// integer.
    /// </summary>
    public List<AssetRelation> AssetRelationsChildren = new List<AssetRelation>();
    public List<AssetRelation> AssetRelationsParents = new List<AssetRelation>();
    public List<AssetUserRelation> UserRelations = new List<AssetUserRelation>();
    public List<AssetRelationType> AssetRelationTypes;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.CanChangeAssets);

        AssetRelationController controller = new AssetRelationController(new AssetRelationRepository());

        int assetID;
        // With a missing or non-numeric AssetID, such as "abc", the relation queries are skipped,
        // but relation types still load.
        if (int.TryParse(Request["AssetID"], out assetID))
        {
            AssetRelationsParents = controller.GetParentRelations(assetID);
            AssetRelationsChildren = controller.GetChildRelations(assetID);
            UserRelations = controller.GetAssetUserRelations(assetID, LS.Enums.RelationType.All, true);
        }

        AssetRelationTypes = controller.GetAssetRelationTypes(LS.Enums.RelationType.Both);
    }
}
