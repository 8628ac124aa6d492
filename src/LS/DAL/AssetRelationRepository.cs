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
            DB.ExecuteDataset("SELECT RelationTypeID, Name, IsUserRelation, Icon16 FROM tsysAssetRelationTypes ORDER BY Name");

        /// <summary>The asset's relations to other assets (tblAssetRelations), as parent or as child.</summary>
        public DataTable GetAssetRelations(int assetId, bool asParent) =>
            DB.ExecuteDataset("SELECT r.RelationID, r.ParentAssetID, r.ChildAssetID, r.Type, r.Comments, r.StartDate, r.EndDate, t.Name AS TypeName, t.Icon16, " +
                              "p.AssetName AS ParentName, c.AssetName AS ChildName, pt.AssetTypeIcon16 AS ParentIcon, ct.AssetTypeIcon16 AS ChildIcon " +
                              "FROM tblAssetRelations r INNER JOIN tsysAssetRelationTypes t ON t.RelationTypeID = r.Type " +
                              "INNER JOIN tblAssets p ON p.AssetID = r.ParentAssetID INNER JOIN tblAssets c ON c.AssetID = r.ChildAssetID " +
                              "LEFT JOIN tsysAssetTypes pt ON pt.AssetType = p.Assettype LEFT JOIN tsysAssetTypes ct ON ct.AssetType = c.Assettype " +
                              "WHERE " + (asParent ? "r.ParentAssetID" : "r.ChildAssetID") + " = @assetId ORDER BY t.Name", DB.NewDBParameter("@assetId", assetId));

        /// <summary>The users, OUs and AD groups the asset is related to (tblAssetUserRelations).</summary>
        public DataTable GetAssetUserRelations(int assetId) =>
            DB.ExecuteDataset("SELECT r.RelationID, r.Type, r.Username, r.Userdomain, r.UPN, r.OU, r.ADObjectID, r.Comments, r.StartDate, r.EndDate, " +
                              "t.Name AS TypeName, t.Icon16, u.Displayname, g.Name AS GroupName FROM tblAssetUserRelations r " +
                              "INNER JOIN tsysAssetRelationTypes t ON t.RelationTypeID = r.Type " +
                              "LEFT JOIN tblADusers u ON u.Username = r.Username AND u.Userdomain = r.Userdomain " +
                              "LEFT JOIN tblADObjects g ON g.ADObjectID = r.ADObjectID WHERE r.AssetID = @assetId ORDER BY t.Name",
                              DB.NewDBParameter("@assetId", assetId));

        /// <summary>The asset lies on a location (tblAssets.LocationAssetId names an asset of type 66, a location).</summary>
        public bool HasLocation(int assetId) =>
            System.Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets JOIN tblAssets location ON location.AssetID = tblAssets.LocationAssetId " +
                                                    "AND location.Assettype = 66 WHERE tblAssets.AssetID = @assetId", DB.NewDBParameter("@assetId", assetId))) > 0;
    }
}
