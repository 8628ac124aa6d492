using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Enums;
using LS.Models.Assets;

namespace LS.Controllers
{
    public class AssetRelationController
    {
        private readonly AssetRelationRepository _repository;

        public AssetRelationController(AssetRelationRepository repository) => _repository = repository;

        /// <summary>The assets related to the user (by domain + name or UPN), to its OU or to one of its groups.</summary>
        public List<AssetUserRelation> GetAssetUserRelations(string username, string userdomain, string ou, List<int> adObjectIds, string upn) =>
            _repository.GetAssetUserRelations(username, userdomain, ou, adObjectIds, upn).Rows.Cast<DataRow>().Select(r => new AssetUserRelation
            {
                RelationId = Convert.ToInt32(r["RelationID"]), AssetId = Convert.ToInt32(r["AssetID"]), AssetName = r["AssetName"].ToString(),
                RelationType = r["RelationType"].ToString(), RelatedTo = r["RelatedTo"].ToString(), Comments = r["Comments"] as string,
                StartDate = r["StartDate"] as DateTime?, EndDate = r["EndDate"] as DateTime?,
            }).ToList();

        /// <summary>The asset's parents: relations where it is the child (the list shows the parent asset).</summary>
        public List<AssetRelation> GetParentRelations(int assetId) => Relations(_repository.GetAssetRelations(assetId, false));

        /// <summary>The asset's children: relations where it is the parent (the list shows the child asset).</summary>
        public List<AssetRelation> GetChildRelations(int assetId) => Relations(_repository.GetAssetRelations(assetId, true));

        private static List<AssetRelation> Relations(DataTable table) => table.Rows.Cast<DataRow>().Select(r => new AssetRelation
        {
            RelationId = Convert.ToInt32(r["RelationID"]), ParentAssetId = Convert.ToInt32(r["ParentAssetID"]), ChildAssetId = Convert.ToInt32(r["ChildAssetID"]),
            ParentAssetName = r["ParentName"].ToString(), ChildAssetName = r["ChildName"].ToString(),
            IconParent = r["ParentIcon"] as string ?? "", IconChild = r["ChildIcon"] as string ?? "", Comments = r["Comments"] as string,
            StartDate = r["StartDate"] as DateTime?, EndDate = r["EndDate"] as DateTime?,
            Type = new AssetRelationType { RelationTypeId = Convert.ToInt32(r["Type"]), Name = r["TypeName"].ToString(), RelationTypeIcon16 = r["Icon16"] as string },
        }).ToList();

        /// <summary>The users, OUs and AD groups the asset is related to.</summary>
        public List<AssetUserRelation> GetAssetUserRelations(int assetId) =>
            _repository.GetAssetUserRelations(assetId).Rows.Cast<DataRow>().Select(r => new AssetUserRelation
            {
                RelationId = Convert.ToInt32(r["RelationID"]), AssetId = assetId, Comments = r["Comments"] as string,
                StartDate = r["StartDate"] as DateTime?, EndDate = r["EndDate"] as DateTime?, Username = r["Username"] as string, Userdomain = r["Userdomain"] as string,
                Upn = r["UPN"] as string, Ou = r["OU"] as string, AdObjectId = r["ADObjectID"] as int?, AdGroupName = r["GroupName"] as string,
                User = r["Displayname"] as string ?? (r["Username"] as string), AzureAdDisplayName = r["Displayname"] as string,
                RelationType = r["TypeName"].ToString(),
                Type = new AssetRelationType { RelationTypeId = Convert.ToInt32(r["Type"]), Name = r["TypeName"].ToString(), RelationTypeIcon16 = r["Icon16"] as string, IsUserRelation = true },
            }).ToList();

        public List<AssetRelationType> GetAssetRelationTypes(RelationType which) =>
            _repository.GetAssetRelationTypes().Rows.Cast<DataRow>()
                .Select(r => new AssetRelationType { RelationTypeId = Convert.ToInt32(r["RelationTypeID"]), Name = r["Name"].ToString(), IsUserRelation = Convert.ToBoolean(r["IsUserRelation"]), RelationTypeIcon16 = r["Icon16"] as string })
                .Where(t => which == RelationType.All || t.IsUserRelation == (which == RelationType.AssetToUser)).ToList();

        /// <summary>The asset already lies on a location (the add-to-location dialog refuses a second one).</summary>
        public bool HasLocation(int assetId) => _repository.HasLocation(assetId);
    }
}
