using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.Enums;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>The asset groups page's dialogs and lists (configuration/Assetgroups/AssetgroupsActions.aspx). Posts: action=frmAddGroup /
    /// addDynamicGroup (groupname) add a static / dynamic group and answer its row; delassetgroup (groupID) deletes a group with its
    /// links (deldynassetgroup, the dynamic groups' link, the same); assetgrouptable / dynAssetGroupTbl (value, groupID) rename a group and answer
    /// its name; frmaddiprangelocation (IPLocation, Realstart, Realend, PackageShare, ShareUsername) adds an IP range location, editIPLocation
    /// (the same and LocationID) changes one;
    /// deliplocation (LocationID, or Realstart and Realend as the list posts them) deletes one; a dynamic group's filter lines (tblAssetGroupFilter):
    /// addFilter / editFilter (assetGroupID, filterID in the query; filterType, operator, filter, version) save one and answer its list row,
    /// delFilter (filterID) deletes one, getCustomType (compare) answers a custom field's kind and values. Reads: loadiplocations (the locations, filtered by name/start/end/share/sharename),
    /// editIPLocation (LocationID, or startIP and endIP as the list's edit link sends them: the location the form shows); loadFilters (assetGroupID: its
    /// filter list), addFilter / editFilter (the filter form with its value lists). Each change of a group or location stamps tsysupdate for the scanning service.
    /// The imports are not written yet.</summary>
    public static class AssetgroupsActions
    {
        public static void Load(ref DataTable filters, ref Dictionary<int, string> filterTypes, ref DataRow currentFilter, ref DataTable assetTypes,
            ref DataTable domainRoles, ref DataTable oss, ref DataTable states, ref DataTable scanServers, ref DataTable customFields,
            ref Dictionary<int, string> customNames, ref DataTable ipLocations, ref DataTable chassiss, ref DataRow currentIPLocation,
            ref bool hasherror, ref int count, ref DataTable sccmServers)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            var action = request["action"];
            if (request.HttpMethod == "POST")
            {
                var ret = new JsReturnObject();
                switch (action)
                {
                    case "frmAddGroup":
                    case "addDynamicGroup":
                        AddGroup(request.Form["groupname"], action == "addDynamicGroup", ret);
                        break;
                    case "delassetgroup":
                    case "deldynassetgroup":   // the dynamic groups' table's delete link posts the same row
                        var group = int.Parse(request.Form["groupID"]);
                        DB.ExecuteNonQuery("DELETE FROM tblAssetGroupLink WHERE AssetGroupID = @id AND @id <> 0", DB.NewDBParameter("@id", group));
                        DB.ExecuteNonQuery("DELETE FROM tblAssetGroups WHERE AssetGroupID = @id AND @id <> 0", DB.NewDBParameter("@id", group));
                        DB.ExecuteNonQuery("DELETE FROM tblAssetGroupFilter WHERE AssetGroupID = @id", DB.NewDBParameter("@id", group));
                        UpdateController.Update(UpdateItem.TblAssetGroups);
                        break;
                    case "assetgrouptable":   // a group's name edited in the static or dynamic groups' table (value; the row's groupID)
                    case "dynAssetGroupTbl":
                        var renamed = RenameGroup(request.Form["groupID"], request.Form["value"], ret);
                        if (ret.Error) break;
                        context.Response.Clear();
                        context.Response.Write(HttpUtility.HtmlEncode(renamed));
                        context.Response.End();
                        return;
                    case "frmaddiprangelocation":
                    case "editIPLocation":   // the edit dialog's save: the form's LocationID
                        AddLocation(request, ret);
                        break;
                    case "deliplocation":
                        DB.ExecuteNonQuery("DELETE FROM tsysIPLocations WHERE LocationID <> -1 AND (LocationID = @id OR (Realstart = @start AND Realend = @end))",   // the list posts the row's range
                            DB.NewDBParameter("@id", int.TryParse(request.Form["LocationID"], out var location) ? location : -2),
                            DB.NewDBParameter("@start", request.Form["Realstart"]), DB.NewDBParameter("@end", request.Form["Realend"]));
                        UpdateController.Update(UpdateItem.TsysIPLocations);
                        break;
                    case "addFilter":
                    case "editFilter":
                        SaveFilter(request, ret);
                        break;
                    case "delFilter":   // the filter list's delete link posts its row (filterID)
                        DB.ExecuteNonQuery("DELETE FROM tblAssetGroupFilter WHERE FilterID = @id", DB.NewDBParameter("@id", int.TryParse(request.Form["filterID"], out var filter) ? filter : 0));
                        break;
                    case "getCustomType":   // the filter form's input for a custom field (compare above 18): its kind and its values
                        int.TryParse(request.Form["compare"], out var custom);
                        var field = DB.ExecuteDataset("SELECT Type, CValues FROM tsysAssetCustomNames WHERE ID = @id", DB.NewDBParameter("@id", custom - 18));
                        context.Response.Clear();
                        context.Response.Write(Newtonsoft.Json.JsonConvert.SerializeObject(field.Rows.Count == 0 ? new { type = "", values = "" }
                            : new { type = field.Rows[0]["Type"].ToString(), values = field.Rows[0]["CValues"].ToString() }));
                        context.Response.End();
                        return;
                    default:
                        return;
                }
                context.Response.Clear();
                context.Response.Write(ret.GetJson());
                context.Response.End();
                return;
            }
            if (action == "loadFilters" || action == "addFilter" || action == "editFilter")
            {
                filterTypes = DynamicGroup.Fields.ToDictionary(f => f.Key, f => f.Value.Name);
                customFields = DB.ExecuteDataset("SELECT Name AS Customname, Displayname, CValues AS `Values` FROM tsysAssetCustomNames WHERE Displayname <> '' ORDER BY ID");
                customNames = DB.ExecuteDataset("SELECT ID, Name FROM tsysAssetCustomNames").Rows.Cast<DataRow>().ToDictionary(r => Convert.ToInt32(r["ID"]) + 18, r => r["Name"].ToString());
                var group = DB.NewDBParameter("@group", int.TryParse(request["assetGroupID"], out var groupId) ? groupId : 0);
                if (action == "loadFilters")
                    filters = DB.ExecuteDataset("SELECT FilterID, Compare, Operator, Comparevalue, VersionCompareValue FROM tblAssetGroupFilter WHERE AssetGroupID = @group ORDER BY FilterID", group);
                else
                {
                    assetTypes = DB.ExecuteDataset("SELECT AssetType, AssetTypename AS AssetTypeName FROM tsysAssetTypes ORDER BY AssetTypename");
                    oss = DB.ExecuteDataset("SELECT OSname FROM tsysOS ORDER BY OSname");
                    states = DB.ExecuteDataset("SELECT State, Statename AS StateName FROM tblState ORDER BY Statename");
                    scanServers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
                    domainRoles = DB.ExecuteDataset("SELECT Domainrole, Domainrolename FROM tsysDomainRoles ORDER BY Domainrole");
                    chassiss = DB.ExecuteDataset("SELECT Chassistype AS ChassisType, ChassisName FROM tsysChassisTypes ORDER BY ChassisName");
                    ipLocations = DB.ExecuteDataset("SELECT IPLocation FROM tsysIPLocations WHERE LocationID <> -1 ORDER BY IPLocation");
                    var rows = DB.ExecuteDataset("SELECT FilterID, Compare, Operator, Comparevalue, VersionCompareValue FROM tblAssetGroupFilter WHERE FilterID = @id AND AssetGroupID = @group",
                        DB.NewDBParameter("@id", int.TryParse(request["filterID"], out var filterId) ? filterId : 0), group);
                    currentFilter = rows.Rows.Count > 0 ? rows.Rows[0] : null;
                }
            }
            else if (action == "loadiplocations")
            {
                var where = "LocationID <> -1";
                var parameters = new List<IDbDataParameter>();
                foreach (var filter in new[] { "name|IPLocation", "start|Realstart", "end|Realend", "share|PackageShare", "sharename|ShareUsername" })
                {
                    var parts = filter.Split('|');
                    if (string.IsNullOrEmpty(request[parts[0]])) continue;
                    where += " AND " + parts[1] + " LIKE @" + parts[0];
                    parameters.Add(DB.NewDBParameter("@" + parts[0], "%" + request[parts[0]] + "%"));
                }
                ipLocations = DB.ExecuteDataset("SELECT LocationID, IPLocation, Realstart, Realend, IFNULL(PackageShare, '') AS PackageShare, IFNULL(ShareUsername, '') AS ShareUsername, " +
                                                "IFNULL(SharePassword, '') AS SharePassword FROM tsysIPLocations WHERE " + where + " ORDER BY IPLocation", parameters.ToArray());
                count = ipLocations.Rows.Count;
            }
            else if (action == "editIPLocation")
            {
                var rows = DB.ExecuteDataset("SELECT LocationID, IPLocation, Realstart AS RealStart, Realend AS RealEnd, IFNULL(PackageShare, '') AS PackageShare, " +
                                             "IFNULL(ShareUsername, '') AS ShareUsername FROM tsysIPLocations WHERE LocationID = @id " +
                                             "OR (Realstart = @start AND Realend = @end)", DB.NewDBParameter("@id", int.TryParse(request["LocationID"], out var id) ? id : -2),
                                             DB.NewDBParameter("@start", request["startIP"]), DB.NewDBParameter("@end", request["endIP"]));   // the list's edit link sends the row's range
                currentIPLocation = rows.Rows.Count > 0 ? rows.Rows[0] : null;
            }
        }

        private static void AddGroup(string name, bool dynamic, JsReturnObject ret)
        {
            name = (name ?? "").Trim();
            if (NameRefused(name, 0, ret)) return;
            DB.ExecuteNonQuery("INSERT INTO tblAssetGroups (AssetGroup, Dynamic) VALUES (@name, @dynamic)", DB.NewDBParameter("@name", name), DB.NewDBParameter("@dynamic", dynamic));
            var id = Convert.ToInt32(DB.ExecuteScalar("SELECT MAX(AssetGroupID) FROM tblAssetGroups WHERE AssetGroup = @name", DB.NewDBParameter("@name", name)));
            UpdateController.Update(UpdateItem.TblAssetGroups);
            ret.AddedRows.Add(dynamic ? new object[] { HttpUtility.HtmlEncode(name), id } : new object[] { HttpUtility.HtmlEncode(name), 0, id });
        }

        /// <summary>A dynamic group's filter line as the filter form posts it, added or (editFilter) changed, answered as its list row. Refused: a
        /// group that is no dynamic group, a field or operator the form does not offer, a value the filter list can't show (no id for a listed
        /// field, no date for a date custom field).</summary>
        private static void SaveFilter(HttpRequest request, JsReturnObject ret)
        {
            int.TryParse(request["assetGroupID"], out var group);
            int.TryParse(request.Form["filterType"], out var compare);
            int.TryParse(request.Form["operator"], out var op);
            string value = request.Form["filter"] ?? "", version = compare == 3 ? request.Form["version"] ?? "" : null;
            string refused = null;
            if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssetGroups WHERE AssetGroupID = @id AND Dynamic = 1", DB.NewDBParameter("@id", group))) == 0)
                refused = "This dynamic group no longer exists";
            else if (!DynamicGroup.Fields.ContainsKey(compare) && !(compare > 18 && compare <= 38)) refused = "Please choose a filter type";
            else if (op < 1 || op > 6) refused = "Please choose an operator";
            else if (new[] { 7, 12, 14, 18 }.Contains(compare) && !int.TryParse(value, out _)) refused = "Please choose a value";
            else if (compare > 18 && GetCustomType(compare) == 2 && !DateTime.TryParse(value, out _)) refused = "Please enter a valid date";
            if (refused != null) { ret.Error = true; ret.Emsg = Tr.Do(refused); return; }

            var parameters = new[] { DB.NewDBParameter("@group", group), DB.NewDBParameter("@compare", compare), DB.NewDBParameter("@op", op),
                DB.NewDBParameter("@value", value), DB.NewDBParameter("@version", version), DB.NewDBParameter("@id", int.TryParse(request["filterID"], out var id) ? id : 0) };
            if (request["action"] == "editFilter")
                DB.ExecuteNonQuery("UPDATE tblAssetGroupFilter SET Compare = @compare, Operator = @op, Comparevalue = @value, VersionCompareValue = @version " +
                                   "WHERE FilterID = @id AND AssetGroupID = @group", parameters);
            else
            {
                DB.ExecuteNonQuery("INSERT INTO tblAssetGroupFilter (AssetGroupID, Compare, Operator, Comparevalue, VersionCompareValue) VALUES (@group, @compare, @op, @value, @version)", parameters);
                id = Convert.ToInt32(DB.ExecuteScalar("SELECT MAX(FilterID) FROM tblAssetGroupFilter WHERE AssetGroupID = @group", DB.NewDBParameter("@group", group)));
            }
            // the row as the filter list shows it: id, code, field, operator, value (an id by its name, software with its version), the edit link's cell
            var name = compare < 19 ? DynamicGroup.Fields[compare].Name
                : Convert.ToString(DB.ExecuteScalar("SELECT Displayname FROM tsysAssetCustomNames WHERE ID = @id", DB.NewDBParameter("@id", compare - 18)));
            var shown = compare == 3 ? value + " " + version : compare == 7 ? GetAssetTypeByID(int.Parse(value)) : compare == 12 ? GetStateByID(int.Parse(value))
                : compare == 14 ? GetDomainRoleByID(int.Parse(value)) : compare == 18 ? GetChassisByID(int.Parse(value)) : value;
            ret.AddedRows.Add(new object[] { id, compare, HttpUtility.HtmlEncode(name), HttpUtility.HtmlEncode(new[] { "Equal To", "Not Equal To", "Like", "Not Like", ">=", "<=" }[op - 1]),
                HttpUtility.HtmlEncode(shown), "" });
        }

        private static string RenameGroup(string id, string name, JsReturnObject ret)
        {
            name = (name ?? "").Trim();
            var group = int.TryParse((id ?? "").Trim(), out var groupId) ? groupId : 0;
            if (NameRefused(name, group, ret)) return name;
            DB.ExecuteNonQuery("UPDATE tblAssetGroups SET AssetGroup = @name WHERE AssetGroupID = @id AND @id <> 0", DB.NewDBParameter("@name", name), DB.NewDBParameter("@id", group));
            UpdateController.Update(UpdateItem.TblAssetGroups);
            return name;
        }

        /// <summary>An empty group name, or one another group (not <paramref name="id"/>) has, is refused.</summary>
        private static bool NameRefused(string name, int id, JsReturnObject ret)
        {
            if (name.Length == 0) { ret.Error = true; ret.Emsg = Tr.Do("Please enter a group name"); }
            else if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssetGroups WHERE AssetGroup = @name AND AssetGroupID <> @id", DB.NewDBParameter("@name", name), DB.NewDBParameter("@id", id))) > 0)
            { ret.Error = true; ret.Emsg = Tr.Do("A group with this name already exists"); }
            return ret.Error;
        }

        private static void AddLocation(HttpRequest request, JsReturnObject ret)
        {
            string name = (request.Form["IPLocation"] ?? "").Trim(), start = (request.Form["Realstart"] ?? "").Trim(), end = (request.Form["Realend"] ?? "").Trim();
            if (name.Length == 0 || !System.Net.IPAddress.TryParse(start, out var first) || !System.Net.IPAddress.TryParse(end, out var last))
            { ret.Error = true; ret.Emsg = Tr.Do("Please enter a name and a valid start and end IP address"); return; }
            if (Numeric(first) > Numeric(last)) { ret.Error = true; ret.Emsg = Tr.Do("The start IP address is higher than the end IP address"); return; }
            DB.ExecuteNonQuery(request["action"] == "editIPLocation"
                ? "UPDATE tsysIPLocations SET IPLocation = @name, StartIP = @start, EndIP = @end, Realstart = @start, Realend = @end, PackageShare = @share, ShareUsername = @user WHERE LocationID = @id"
                : "INSERT INTO tsysIPLocations (IPLocation, StartIP, EndIP, Realstart, Realend, PackageShare, ShareUsername) VALUES (@name, @start, @end, @start, @end, @share, @user)", DB.NewDBParameter("@id", request.Form["LocationID"]),
                DB.NewDBParameter("@name", name), DB.NewDBParameter("@start", start), DB.NewDBParameter("@end", end),
                DB.NewDBParameter("@share", request.Form["PackageShare"] ?? ""), DB.NewDBParameter("@user", request.Form["ShareUsername"] ?? ""));
            UpdateController.Update(UpdateItem.TsysIPLocations);
            ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(name), start, end, HttpUtility.HtmlEncode(request.Form["PackageShare"] ?? ""), HttpUtility.HtmlEncode(request.Form["ShareUsername"] ?? "") });
        }

        // the names a filter's compare value stands for (the filter list shows them)
        public static string GetAssetTypeByID(int id) => Name("SELECT AssetTypename FROM tsysAssetTypes WHERE AssetType = @id", id);
        public static string GetStateByID(int id) => Name("SELECT Statename FROM tblState WHERE State = @id", id);
        public static string GetDomainRoleByID(int id) => Name("SELECT Domainrolename FROM tsysDomainRoles WHERE Domainrole = @id", id);
        public static string GetChassisByID(int id) => Name("SELECT ChassisName FROM tsysChassisTypes WHERE Chassistype = @id", id);
        /// <summary>The kind (CustomColumnTypes) of the custom field a compare value above 18 names (19 = Custom1).</summary>
        public static int GetCustomType(int compare) => Convert.ToInt32(DB.ExecuteScalar("SELECT Type FROM tsysAssetCustomNames WHERE ID = @id", DB.NewDBParameter("@id", compare - 18)) ?? 0);

        private static string Name(string sql, int id) => Convert.ToString(DB.ExecuteScalar(sql, DB.NewDBParameter("@id", id)));

        private static long Numeric(System.Net.IPAddress address)
        {
            long value = 0;
            foreach (var b in address.GetAddressBytes()) value = value * 256 + b;
            return value;
        }
    }
}
