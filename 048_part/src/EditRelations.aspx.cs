/*
 * On each load, checks the current user's Edit permission, then fills public lists with one
 * asset's parent, child and user relations, plus the relation types.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS.Enums;
using LS.Models.Assets;
using LS.DAL;
using LS.Controllers;
using LS.Models;

public partial class Asset_Relations_EditRelations : LS.NoViewStatePage
{
    /// <summary>
    /// These three start empty, so they stay usable when AssetID is missing or not an integer.
    /// </summary>
    public List<AssetRelation> AssetRelationsChildren = new List<AssetRelation>();
    public List<AssetRelation> AssetRelationsParents = new List<AssetRelation>();
    public List<AssetUserRelation> UserRelations = new List<AssetUserRelation>();
    /// <summary>
    /// No initializer, so this is null until Page_Load assigns it.
    /// </summary>
    public List<AssetRelationType> AssetRelationTypes;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Edit);

        AssetRelationController ARController = new AssetRelationController(new AssetRelationRepository());

        // A value like "abc" fails parsing and skips the three relation queries.
        if (Int32.TryParse(Request["AssetID"], out int AssetID))
        {

            AssetRelationsParents = ARController.GetParentRelations(AssetID);
            AssetRelationsChildren = ARController.GetChildRelations(AssetID);
            UserRelations = ARController.GetAssetUserRelations(AssetID);
        }

        // Loaded whether or not AssetID parsed.
        AssetRelationTypes = ARController.GetAssetRelationTypes();
    }
}
