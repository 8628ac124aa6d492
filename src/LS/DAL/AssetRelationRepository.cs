using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LS.DAL
{
    /// <summary>Relations of assets to users, OUs and groups (tblAssetUserRelations) and the relation types (tsysAssetRelationTypes).</summary>
    public class AssetRelationRepository
    {
        public DataTable GetAssetUserRelations(string username, string userdomain, string ou, List<int> adObjectIds, string upn)
        {
            var groups = (adObjectIds ?? new List<int>()).Select((id, i) => DB.NewDBParameter("@g" + i, id)).ToList();
            var parameters = new List<IDbDataParameter>
            {
                DB.NewDBParameter("@username", username ?? ""), DB.NewDBParameter("@userdomain", userdomain ?? ""),
                DB.NewDBParameter("@ou", ou ?? ""), DB.NewDBParameter("@upn", upn ?? ""),
            };
            parameters.AddRange(groups);
            return DB.ExecuteDataset("SELECT r.RelationID, r.AssetID, tblAssets.AssetName, t.Name AS RelationType, r.Comments, r.StartDate, r.EndDate, " +
                                     "CASE WHEN r.ADObjectID IS NOT NULL THEN 'Group' WHEN r.OU IS NOT NULL THEN 'OU' ELSE 'User' END AS RelatedTo " +
                                     "FROM tblAssetUserRelations r INNER JOIN tblAssets ON tblAssets.AssetID = r.AssetID " +
                                     "INNER JOIN tsysAssetRelationTypes t ON t.RelationTypeID = r.Type WHERE " +
                                     "(r.Username = @username AND r.Userdomain = @userdomain AND @username <> '') OR (r.UPN = @upn AND @upn <> '') OR (r.OU = @ou AND @ou <> '')" +
                                     (groups.Count == 0 ? "" : " OR r.ADObjectID IN (" + string.Join(", ", groups.Select(g => g.ParameterName)) + ")") +
                                     " ORDER BY tblAssets.AssetName", parameters.ToArray());
        }

        public DataTable GetAssetRelationTypes() =>
            DB.ExecuteDataset("SELECT RelationTypeID, Name, IsUserRelation FROM tsysAssetRelationTypes ORDER BY Name");
    }
}
