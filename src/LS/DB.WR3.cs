// WR-3: the asset page's summary sections read an asset's indirect scans and its relations through DB.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models;

namespace LS
{
    public static partial class DB
    {
        /// <summary>ExecuteScalar as the pages call it with a second argument (always true: the value is only read).</summary>
        public static object ExecuteScalar(string sql, bool readOnly, params IDbDataParameter[] parameters) => ExecuteScalar(sql, parameters);

        /// <summary>The last indirect scan of the asset by each source that reported it (tblIndirectScan, written by the scanning service).</summary>
        public static List<IndirectScan> RetrieveIndirectScans(int assetId) =>
            ExecuteDataset("SELECT ScannedById, MAX(LastChanged) AS LastChanged FROM tblIndirectScan WHERE AssetId = @assetid AND LastChanged IS NOT NULL " +
                           "GROUP BY ScannedById ORDER BY ScannedById", NewDBParameter("@assetid", assetId))
                .Rows.Cast<DataRow>()
                .Select(r => new IndirectScan { ScannedById = (Enums.ScannedBy)Convert.ToInt32(r["ScannedById"]), LastChanged = Convert.ToDateTime(r["LastChanged"]) })
                .ToList();

        /// <summary>
        /// The asset's relations in one list as Asset/Summary/ShowRelations.aspx shows them: other assets it is parent or child of
        /// (isuser 0, otherassetid, assetname, icon) and the users, OUs and AD groups related to it (isuser 1, uname/udom, Ou,
        /// AdObjectId/AdGroupName, upn/displayName, IsLocalUser). greyed is 1 for a relation whose end date has passed or whose
        /// start date is still to come; <paramref name="showGreyedOut"/> false leaves those out, as does <paramref name="showEnded"/>
        /// not true for relations that have ended.
        /// </summary>
        public static DataTable RetrieveAssetRelations(int assetId, bool showGreyedOut, bool? showEnded)
        {
            var filter = (showEnded == true ? "" : " AND (r.EndDate IS NULL OR r.EndDate > NOW())") +
                         (showGreyedOut ? "" : " AND (r.EndDate IS NULL OR r.EndDate > NOW()) AND (r.StartDate IS NULL OR r.StartDate <= NOW())");
            const string greyed = "CASE WHEN (r.EndDate IS NOT NULL AND r.EndDate <= NOW()) OR (r.StartDate IS NOT NULL AND r.StartDate > NOW()) THEN 1 ELSE 0 END";
            var sql =
                "SELECT r.StartDate AS startDate, r.EndDate, t.Icon16 AS iconType, CASE WHEN r.ParentAssetID = @assetid THEN t.Name ELSE IFNULL(t.ReverseName, t.Name) END AS Type, " +
                "0 AS isuser, NULL AS Ou, NULL AS AdObjectId, NULL AS AdGroupName, 0 AS IsLocalUser, NULL AS upn, NULL AS displayName, NULL AS uname, NULL AS udom, " +
                "other.AssetID AS otherassetid, other.AssetName AS assetname, at.AssetTypeIcon10 AS icon, r.Comments, " + greyed + " AS greyed " +
                "FROM tblAssetRelations r JOIN tsysAssetRelationTypes t ON t.RelationTypeID = r.Type " +
                "JOIN tblAssets other ON other.AssetID = CASE WHEN r.ParentAssetID = @assetid THEN r.ChildAssetID ELSE r.ParentAssetID END " +
                "LEFT JOIN tsysAssetTypes at ON at.AssetType = other.Assettype " +
                "WHERE (r.ParentAssetID = @assetid OR r.ChildAssetID = @assetid)" + filter +
                " UNION ALL " +
                "SELECT r.StartDate, r.EndDate, t.Icon16, t.Name, 1, r.OU, r.ADObjectID, g.Name, " +
                "CASE WHEN lu.Name IS NOT NULL THEN 1 ELSE 0 END, r.UPN, az.Displayname, r.Username, r.Userdomain, " +
                "NULL, IFNULL(ad.Displayname, r.Username), NULL, r.Comments, " + greyed + " " +
                "FROM tblAssetUserRelations r JOIN tsysAssetRelationTypes t ON t.RelationTypeID = r.Type " +
                "LEFT JOIN tblADObjects g ON g.ADObjectID = r.ADObjectID " +
                "LEFT JOIN tblADusers ad ON ad.Username = r.Username AND ad.Userdomain = r.Userdomain " +
                "LEFT JOIN tblADusers az ON az.UPN = r.UPN " +
                "LEFT JOIN tblAssets la ON la.AssetName = r.Userdomain LEFT JOIN tblUsers lu ON lu.AssetID = la.AssetID AND lu.Name = r.Username " +
                "WHERE r.AssetID = @assetid" + filter +
                " ORDER BY startDate";
            return ExecuteDataset(sql, NewDBParameter("@assetid", assetId));
        }

        /// <summary>Whether the asset has any relation; <paramref name="showEnded"/> false counts only those whose end date has passed.</summary>
        public static bool HasAssetRelations(int assetId, bool? showEnded = null)
        {
            var ended = showEnded == false ? " AND EndDate IS NOT NULL AND EndDate <= NOW()" : "";
            return Convert.ToInt32(ExecuteScalar(
                "SELECT (SELECT COUNT(*) FROM tblAssetRelations WHERE (ParentAssetID = @assetid OR ChildAssetID = @assetid)" + ended + ") + " +
                "(SELECT COUNT(*) FROM tblAssetUserRelations WHERE AssetID = @assetid" + ended + ")", NewDBParameter("@assetid", assetId))) > 0;
        }
    }
}
