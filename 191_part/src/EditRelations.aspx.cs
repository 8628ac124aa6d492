/*
 * Loads the data for an asset relation editing page. After a read-permission check, it parses the
 * AssetID request value; if it is an integer, one controller fills the parent, child and user
 * relation lists. Relation types load either way.
 */
using System;
using System.Collections.Generic;
using System.Web;
using LS.Enums;

public partial class Asset_Relations_EditRelations : LS.NoViewStatePage
{
	public List<LS.Models.Assets.AssetRelationType> AssetRelationTypes;

	/// <summary>
	/// Starts empty, so the page still has lists to render when AssetID is missing or not a number.
	/// </summary>
	public List<LS.Models.Assets.AssetRelation> AssetRelationsChildren = new List<LS.Models.Assets.AssetRelation>();
	public List<LS.Models.Assets.AssetRelation> AssetRelationsParents = new List<LS.Models.Assets.AssetRelation>();

	public List<LS.Models.Assets.AssetUserRelation> UserRelations = new List<LS.Models.Assets.AssetUserRelation>();

	protected void Page_Load(object sender, EventArgs e)
	{
		LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Read);

		LS.Controllers.AssetRelationController ctrl = new LS.Controllers.AssetRelationController(new LS.DAL.AssetRelationRepository());

		int AssetID;
		if (int.TryParse(Request["AssetID"], out AssetID))
		{
			this.AssetRelationsParents = ctrl.GetParentRelations(AssetID);
			this.AssetRelationsChildren = ctrl.GetChildRelations(AssetID);

			this.UserRelations = ctrl.GetAssetUserRelations(AssetID, (LS.Enums.RelationType)(-1), true, "");

		}


		// Runs whether or not AssetID parsed, so AssetRelationTypes is always set.
		this.AssetRelationTypes = ctrl.GetAssetRelationTypes((LS.Enums.RelationType)14);
	}
}
