// Custom OID scanning targets (WR-13, 164 Scanning/CustomOidScanning): tsysOidTargets with their OID mappings tsysOidKeys and
// the target kinds tsysOidTargetTypes (db/schema/20-web.sql). The scanning service's SNMP scan (OidManager) reads the enabled
// targets that cover the asset it scans and asks the device for their OIDs.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models.Oid;
using LS.Models.ViewModels.Oid;

namespace LS.Controllers
{
    public class OIDTargetController
    {
        // a target's name as the list shows it, by its type: the asset, asset type, asset group, IP range or report title
        private const string TargetName = @"CASE t.TargetTypeID
                WHEN 1 THEN (SELECT a.AssetName FROM tblAssets a WHERE CAST(a.AssetID AS CHAR) = t.Target)
                WHEN 2 THEN (SELECT y.AssetTypename FROM tsysAssetTypes y WHERE CAST(y.AssetType AS CHAR) = t.Target)
                WHEN 3 THEN (SELECT g.AssetGroup FROM tblAssetGroups g WHERE CAST(g.AssetGroupID AS CHAR) = t.Target)
                WHEN 4 THEN (SELECT g.AssetGroup FROM tblAssetGroups g WHERE CAST(g.AssetGroupID AS CHAR) = t.Target)
                WHEN 5 THEN (SELECT CONCAT(r.Ipstart, '-', r.Ipend) FROM tsysIPScanRanges r WHERE CAST(r.IprangeID AS CHAR) = t.Target)
                WHEN 6 THEN (SELECT MIN(p.Reporttitle) FROM tsysreports p WHERE p.Reportquery = t.Target) END";

        private const string TargetIcon = @"COALESCE(CASE WHEN t.TargetTypeID = 1 THEN (SELECT y.AssetTypeIcon16 FROM tblAssets a
                JOIN tsysAssetTypes y ON y.AssetType = a.Assettype WHERE CAST(a.AssetID AS CHAR) = t.Target) END, tt.Icon)";

        private static readonly string[] SortColumns = { null, null, "tt.Name", "TargetName", "t.Manufacturer", "t.Model", null, "t.Enabled", "t.DeleteOnRescan", "t.Description" };

        public List<OIDTargetType> GetOidTargetTypes() =>
            DB.ExecuteDataset("SELECT TargetTypeID, Name, Icon FROM tsysOidTargetTypes ORDER BY TargetTypeID").Rows.Cast<DataRow>()
                .Select(r => new OIDTargetType { TargetTypeID = Convert.ToInt32(r["TargetTypeID"]), Name = r["Name"].ToString(), Icon = r["Icon"].ToString() }).ToList();

        /// <summary>A page (100; all for a page below 0) of the targets the filter keeps, sorted as asked, and how many it keeps.</summary>
        public List<OIDTarget> GetOidTargets(OidTargetsViewFilter filter, out int count)
        {
            var where = new List<string>();
            var parameters = new List<IDbDataParameter>();
            void Like(string column, string value, string name)
            {
                if (string.IsNullOrEmpty(value)) return;
                where.Add(column + " LIKE @" + name);
                parameters.Add(DB.NewDBParameter("@" + name, "%" + value + "%"));
            }
            if (filter.TargetType > 0) { where.Add("t.TargetTypeID = @type"); parameters.Add(DB.NewDBParameter("@type", filter.TargetType)); }
            Like("COALESCE(" + TargetName + ", t.Target)", filter.Target, "target");
            Like("t.Manufacturer", filter.Manufacturer, "manufacturer");
            Like("t.Model", filter.Model, "model");
            Like("t.Description", filter.Description, "description");
            if (!string.IsNullOrEmpty(filter.OidFilter))
            {
                where.Add("EXISTS (SELECT 1 FROM tsysOidKeys k WHERE k.TargetID = t.TargetID AND (k.OIDKey LIKE @oid OR k.Label LIKE @oid))");
                parameters.Add(DB.NewDBParameter("@oid", "%" + filter.OidFilter + "%"));
            }
            if (filter.Enabled >= 0) { where.Add("t.Enabled = @enabled"); parameters.Add(DB.NewDBParameter("@enabled", filter.Enabled == 1)); }
            if (filter.DeleteOnRescan >= 0) { where.Add("t.DeleteOnRescan = @delete"); parameters.Add(DB.NewDBParameter("@delete", filter.DeleteOnRescan == 1)); }
            var from = " FROM tsysOidTargets t JOIN tsysOidTargetTypes tt ON tt.TargetTypeID = t.TargetTypeID" + (where.Count > 0 ? " WHERE " + string.Join(" AND ", where) : "");
            count = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*)" + from, parameters.ToArray()));
            var sort = filter.Sort >= 0 && filter.Sort < SortColumns.Length && SortColumns[filter.Sort] != null ? SortColumns[filter.Sort] : "TargetName";
            var order = string.Equals(filter.Order, "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            var rows = DB.ExecuteDataset("SELECT t.TargetID, t.TargetTypeID, COALESCE(" + TargetName + ", t.Target) AS TargetName, t.Manufacturer, t.Model, t.Enabled, " +
                "t.DeleteOnRescan, t.Description, tt.Name AS TargetTypeName, " + TargetIcon + " AS Icon" + from + " ORDER BY " + sort + " " + order + ", t.TargetID" + (filter.Page < 0 ? "" : " LIMIT " + filter.Page * 100 + ", 100"),
                parameters.ToArray());
            return rows.Rows.Cast<DataRow>().Select(r => Read(r, r["TargetName"])).ToList();
        }

        /// <summary>All targets (no filter) or the page the filter keeps.</summary>
        public List<OIDTarget> GetOidTargets(OidTargetsViewFilter filter) => GetOidTargets(filter ?? new OidTargetsViewFilter { Page = -1 }, out _);

        /// <summary>The target as stored (Target its ID or report query) with its mappings; null when there is none.</summary>
        public OIDTarget GetOidTarget(int targetId)
        {
            var rows = DB.ExecuteDataset("SELECT t.*, tt.Name AS TargetTypeName, tt.Icon FROM tsysOidTargets t JOIN tsysOidTargetTypes tt ON tt.TargetTypeID = t.TargetTypeID WHERE t.TargetID = @id",
                DB.NewDBParameter("@id", targetId));
            if (rows.Rows.Count == 0) return null;
            var target = Read(rows.Rows[0], rows.Rows[0]["Target"]);
            target.OidKeys = GetOidTargetKeys(targetId);
            return target;
        }

        public List<OIDKey> GetOidTargetKeys(int targetId) =>
            DB.ExecuteDataset("SELECT OIDKeyID, Label, OIDKey FROM tsysOidKeys WHERE TargetID = @id ORDER BY OIDKeyID", DB.NewDBParameter("@id", targetId)).Rows.Cast<DataRow>()
                .Select(r => new OIDKey { OIDKeyID = Convert.ToInt32(r["OIDKeyID"]), Label = r["Label"] as string ?? "", Key = r["OIDKey"].ToString() }).ToList();

        /// <summary>The targets of a comma-separated list of IDs, as stored, with their mappings (the export).</summary>
        public List<OIDTarget> RetrieveAllOidTargetsWithOidKeys(string targetIds) =>
            (targetIds ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(id => int.TryParse(id.Trim(), out var n) ? GetOidTarget(n) : null).Where(t => t != null).ToList();

        /// <summary>Adds (TargetID 0) or updates the target and replaces its mappings; returns its ID.</summary>
        public int SaveOidTarget(OIDTarget target)
        {
            var values = new[]
            {
                DB.NewDBParameter("@type", target.TargetTypeID), DB.NewDBParameter("@target", target.Target),
                DB.NewDBParameter("@manufacturer", target.Manufacturer ?? ""), DB.NewDBParameter("@model", target.Model ?? ""),
                DB.NewDBParameter("@enabled", target.Enabled), DB.NewDBParameter("@delete", target.DeleteOnRescan),
                DB.NewDBParameter("@description", target.Description ?? ""), DB.NewDBParameter("@id", target.TargetID),
            };
            if (target.TargetID == 0)
                target.TargetID = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO tsysOidTargets (TargetTypeID, Target, Manufacturer, Model, Enabled, DeleteOnRescan, Description, LastChanged) " +
                    "VALUES (@type, @target, @manufacturer, @model, @enabled, @delete, @description, NOW()); SELECT LAST_INSERT_ID()", values));
            else
                DB.ExecuteNonQuery("UPDATE tsysOidTargets SET TargetTypeID = @type, Target = @target, Manufacturer = @manufacturer, Model = @model, Enabled = @enabled, " +
                    "DeleteOnRescan = @delete, Description = @description, LastChanged = NOW() WHERE TargetID = @id", values);
            DB.ExecuteNonQuery("DELETE FROM tsysOidKeys WHERE TargetID = @id", DB.NewDBParameter("@id", target.TargetID));
            foreach (var key in target.OidKeys)
                DB.ExecuteNonQuery("INSERT INTO tsysOidKeys (TargetID, Label, OIDKey) VALUES (@id, @label, @key)",
                    DB.NewDBParameter("@id", target.TargetID), DB.NewDBParameter("@label", key.Label ?? ""), DB.NewDBParameter("@key", key.Key));
            return target.TargetID;
        }

        public void DeleteOidTarget(int targetId)
        {
            DB.ExecuteNonQuery("DELETE FROM tsysOidKeys WHERE TargetID = @id", DB.NewDBParameter("@id", targetId));
            DB.ExecuteNonQuery("DELETE FROM tsysOidTargets WHERE TargetID = @id", DB.NewDBParameter("@id", targetId));
        }

        public void SetEnabled(int targetId, bool enabled) =>
            DB.ExecuteNonQuery("UPDATE tsysOidTargets SET Enabled = @on, LastChanged = NOW() WHERE TargetID = @id", DB.NewDBParameter("@on", enabled), DB.NewDBParameter("@id", targetId));

        public void SetDeleteOnRescan(int targetId, bool delete) =>
            DB.ExecuteNonQuery("UPDATE tsysOidTargets SET DeleteOnRescan = @on, LastChanged = NOW() WHERE TargetID = @id", DB.NewDBParameter("@on", delete), DB.NewDBParameter("@id", targetId));

        /// <summary>The manufacturers and models the scans found (tblAssetCustom), the form's suggestions.</summary>
        public List<string> GetScannedValues(string column) =>
            DB.ExecuteDataset("SELECT DISTINCT " + (column == "Model" ? "Model" : "Manufacturer") + " AS V FROM tblAssetCustom WHERE " + (column == "Model" ? "Model" : "Manufacturer") +
                " IS NOT NULL AND " + (column == "Model" ? "Model" : "Manufacturer") + " <> '' ORDER BY V").Rows.Cast<DataRow>().Select(r => r["V"].ToString()).ToList();

        private static OIDTarget Read(DataRow r, object target) => new OIDTarget
        {
            TargetID = Convert.ToInt32(r["TargetID"]), TargetTypeID = Convert.ToInt32(r["TargetTypeID"]), Target = Convert.ToString(target),
            Manufacturer = r["Manufacturer"] as string ?? "", Model = r["Model"] as string ?? "", Enabled = Convert.ToBoolean(r["Enabled"]),
            DeleteOnRescan = Convert.ToBoolean(r["DeleteOnRescan"]), Description = r["Description"] as string ?? "", Icon = r["Icon"] as string ?? "",
            TargetTypeName = r["TargetTypeName"] as string ?? "",
        };
    }
}
