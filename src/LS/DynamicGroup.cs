// The assets of an asset group: a static group's are its tblAssetGroupLink rows, a dynamic group's those its filter lines
// (tblAssetGroupFilter, written on the asset groups page) all match.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LS
{
    public static class DynamicGroup
    {
        /// <summary>The filter codes whose field a file shows (the filter form's lists, the filter list's names), by name as the form lists
        /// them (its first, 11, is what the add form starts on): name and the asset's value, over tblAssets a. The form's other codes
        /// (0, 1, 2, 4, 6, 9, 13, 15, 16, 17: text and number boxes) name a field no file gives.</summary>
        public static readonly Dictionary<int, (string Name, string Field)> Fields = new Dictionary<int, (string, string)>
        {
            [11] = ("Architecture", "(SELECT c.SystemType FROM tblComputersystem c WHERE c.AssetID = a.AssetID)"),   // X86-/X64-based PC
            [7] = ("Asset type", "a.Assettype"),
            [18] = ("Chassis", "(SELECT e.ChassisTypes FROM tblSystemEnclosure e WHERE e.AssetID = a.AssetID)"),
            [14] = ("Domain role", "(SELECT c.Domainrole FROM tblComputersystem c WHERE c.AssetID = a.AssetID)"),
            [5] = ("IP location", "(SELECT l.IPLocation FROM tsysIPLocations l WHERE l.LocationID = a.LocationID)"),
            [8] = ("OS", "(SELECT o.OSname FROM tsysOS o WHERE o.OScode = a.OScode)"),
            [10] = ("Scanserver", "a.Scanserver"),
            [3] = ("Software", "u.softwareName"),   // with the version: an asset has (or, not equal/not like, has not) such software
            [12] = ("State", "(SELECT s.State FROM tblAssetCustom s WHERE s.AssetID = a.AssetID)"),
        };

        private static readonly string[] Operators = { null, "{0} = {1}", "{0} <> {1}", "{0} LIKE CONCAT('%', {1}, '%')", "{0} NOT LIKE CONCAT('%', {1}, '%')", "{0} >= {1}", "{0} <= {1}" };

        /// <summary>The assets (AssetID) of the group with id <paramref name="assetGroupId"/>, or with <paramref name="count"/> their number
        /// (one row, cnt); none for an id that is no number. A filter of a code or operator this can't compare throws.</summary>
        public static DataTable Querybuilder(string assetGroupId, bool count)
        {
            int.TryParse(assetGroupId, out var id);
            var select = count ? "SELECT COUNT(*) AS cnt " : "SELECT AssetID ";
            if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssetGroups WHERE AssetGroupID = @id AND Dynamic = 1", DB.NewDBParameter("@id", id))) == 0)
                return DB.ExecuteDataset(select + "FROM (SELECT DISTINCT AssetID FROM tblAssetGroupLink WHERE AssetGroupID = @id) g", DB.NewDBParameter("@id", id));
            var where = new List<string>();
            var parameters = new List<IDbDataParameter>();
            foreach (DataRow filter in DB.ExecuteDataset("SELECT Compare, Operator, Comparevalue, VersionCompareValue FROM tblAssetGroupFilter WHERE AssetGroupID = @id ORDER BY FilterID",
                         DB.NewDBParameter("@id", id)).Rows)
            {
                int compare = Convert.ToInt32(filter["Compare"]), op = Convert.ToInt32(filter["Operator"]);
                if (op < 1 || op > 6) throw new ArgumentException("Filter operator " + op + " is not known");
                var value = "@v" + parameters.Count;
                parameters.Add(DB.NewDBParameter(value, filter["Comparevalue"] as string ?? ""));
                if (compare == 3)
                {
                    var version = "@v" + parameters.Count;
                    parameters.Add(DB.NewDBParameter(version, filter["VersionCompareValue"] as string ?? ""));
                    var negated = op == 2 || op == 4;
                    where.Add((negated ? "NOT " : "") + "EXISTS (SELECT 1 FROM tblSoftware s JOIN tblSoftwareUni u ON u.SoftID = s.softID WHERE s.AssetID = a.AssetID AND " +
                              string.Format(Operators[negated ? op - 1 : op], "u.softwareName", value) + " AND IFNULL(s.softwareVersion, '') LIKE CONCAT('%', " + version + ", '%'))");
                }
                else if (compare > 18 && compare <= 38)
                    where.Add(string.Format(Operators[op], "(SELECT t.Custom" + (compare - 18) + " FROM tblAssetCustom t WHERE t.AssetID = a.AssetID)", value));
                else if (Fields.TryGetValue(compare, out var field))
                    where.Add(string.Format(Operators[op], field.Field, value));
                else throw new ArgumentException("Filter code " + compare + " names no known field");
            }
            return DB.ExecuteDataset(select + "FROM tblAssets a" + (where.Count > 0 ? " WHERE " + string.Join(" AND ", where) : ""), parameters.ToArray());
        }
    }
}
