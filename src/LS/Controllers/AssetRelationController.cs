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

        public List<AssetRelationType> GetAssetRelationTypes(RelationType which) =>
            _repository.GetAssetRelationTypes().Rows.Cast<DataRow>()
                .Select(r => new AssetRelationType { RelationTypeId = Convert.ToInt32(r["RelationTypeID"]), Name = r["Name"].ToString(), IsUserRelation = Convert.ToBoolean(r["IsUserRelation"]) })
                .Where(t => which == RelationType.All || t.IsUserRelation == (which == RelationType.AssetToUser)).ToList();
    }
}
