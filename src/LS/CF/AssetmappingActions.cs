using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using Newtonsoft.Json;

namespace LS.CF
{
    /// <summary>The asset mapping actions (Configuration/AssetMapping/AssetMappingActions.aspx).
    /// Asset types (tsysAssetTypes, the config table edittsysassettypes): action=addassettype shows the form (name, icon10, icon16, icon48)
    /// and, posted, adds a type numbered from 900 up; edittsysassettypes stores an edited cell of a type (row_id); removeassettype
    /// removes one. Cloud types (CloudId) are not changed (the page locks the built-in ones it lists); only own types (from 900) are removed,
    /// and not while assets still have them.
    /// SNMP OID lookup (tsysOidLookup: an OID's asset type, model, manufacturer and whether a scanned model overrides them):
    /// getassetmapping answers the OID table's page (DataTables: iDisplayStart, iDisplayLength, sSearch_0..4); adddevice shows the form
    /// (OID, assetType, model, manufacturer, allowOverwrite) and, posted, adds an OID; SaveAsset stores an edited cell (row_id, changedField,
    /// value); SelectDevice (id, val) the type; AllowOverwrite (id, val) the switch; removesnmp (id) removes an OID.
    /// A change of the OIDs stamps tsysupdate.TsysOidLookup so the scanning service reads them again.</summary>
    public static class AssetmappingActions
    {
        private static readonly string[] TypeColumns = { "AssetTypename", "AssetTypeIcon10", "AssetTypeIcon16", "AssetTypeIcon48" };

        public static void Load(object sender, EventArgs e)
        {
            var request = HttpContext.Current.Request;
            var post = request.HttpMethod == "POST";
            string answer;
            switch (request["action"])
            {
                case "addassettype":
                    answer = post ? AddAssetType(request.Form) : Form(("name", "Name"), ("icon10", "Icon 10x10"), ("icon16", "Icon 16x16"), ("icon48", "Icon 48x48"));
                    break;
                case "edittsysassettypes":
                    answer = EditAssetType(request.Form);
                    break;
                case "removeassettype":
                    var type = request.Form["AssetType"] ?? request["id"];
                    answer = Locked(type, true) ?? (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets WHERE Assettype = @t", DB.NewDBParameter("@t", int.Parse(type)))) > 0
                        ? Error("Assets of this type exist: give them another type first.")
                        : Done(DB.ExecuteNonQuery("DELETE FROM tsysAssetTypes WHERE AssetType = @t", DB.NewDBParameter("@t", int.Parse(type)))));
                    break;
                case "getassetmapping":
                    answer = OidPage(request);
                    break;
                case "adddevice":
                    answer = post ? AddDevice(request.Form) : DeviceForm();
                    break;
                case "SaveAsset":
                    answer = SaveOid(request.Form);
                    break;
                case "SelectDevice":
                    answer = int.TryParse(request["val"], out var itemType) && TypeExists(itemType)
                        ? OidChanged(DB.ExecuteNonQuery("UPDATE tsysOidLookup SET ItemType = @v WHERE OID = @id", DB.NewDBParameter("@v", itemType), DB.NewDBParameter("@id", request["id"])))
                        : Error("This asset type does not exist.");
                    break;
                case "AllowOverwrite":
                    answer = OidChanged(DB.ExecuteNonQuery("UPDATE tsysOidLookup SET AllowOverwrite = @v WHERE OID = @id",
                        DB.NewDBParameter("@v", string.Equals(request["val"], "true", StringComparison.OrdinalIgnoreCase)), DB.NewDBParameter("@id", request["id"])));
                    break;
                case "removesnmp":
                    answer = OidChanged(DB.ExecuteNonQuery("DELETE FROM tsysOidLookup WHERE OID = @id", DB.NewDBParameter("@id", request["id"])));
                    break;
                default:
                    return;
            }
            var response = HttpContext.Current.Response;
            response.Clear();
            response.Write(answer);
            response.End();
        }

        private static string Error(string message) => JsonConvert.SerializeObject(new { Error = true, Emsg = message });
        private static string Done(int rows) => rows > 0 ? JsonConvert.SerializeObject(new { Error = false }) : Error("This row does not exist.");

        private static string OidChanged(int rows)
        {
            if (rows > 0) DB.ExecuteNonQuery("UPDATE tsysupdate SET TsysOidLookup = GETDATE()");
            return Done(rows);
        }

        private static bool TypeExists(int type) =>
            Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysAssetTypes WHERE AssetType = @t", DB.NewDBParameter("@t", type))) > 0;

        /// <summary>The error answer for a cloud type, a built-in one (below 900) to be removed, or one that does not exist; else null.</summary>
        private static string Locked(string assetType, bool removal = false)
        {
            if (!int.TryParse(assetType, out var type)) return Error("No asset type was named.");
            var row = DB.ExecuteDataset("SELECT CloudId FROM tsysAssetTypes WHERE AssetType = @t", DB.NewDBParameter("@t", type));
            if (row.Rows.Count == 0) return Error("This asset type does not exist.");
            if (row.Rows[0]["CloudId"] != DBNull.Value) return Error("Cloud asset types cannot be changed.");
            return removal && type < 900 ? Error("Built-in asset types cannot be removed.") : null;
        }

        private static string AddAssetType(System.Collections.Specialized.NameValueCollection form)
        {
            var name = (form["name"] ?? "").Trim();
            if (name == "") return Error("A name is required.");
            if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysAssetTypes WHERE AssetTypename = @n", DB.NewDBParameter("@n", name))) > 0)
                return Error("An asset type with this name exists already.");
            var type = Math.Max(900, Convert.ToInt32(DB.ExecuteScalar("SELECT IFNULL(MAX(AssetType), 0) + 1 FROM tsysAssetTypes")));
            string Icon(string key, string size) => string.IsNullOrWhiteSpace(form[key]) ? "unknown" + size + ".png" : form[key].Trim();
            DB.ExecuteNonQuery("INSERT INTO tsysAssetTypes (AssetType, AssetTypename, AssetTypeIcon10, AssetTypeIcon16, AssetTypeIcon48) VALUES (@t, @n, @i10, @i16, @i48)",
                DB.NewDBParameter("@t", type), DB.NewDBParameter("@n", name), DB.NewDBParameter("@i10", Icon("icon10", "10")),
                DB.NewDBParameter("@i16", Icon("icon16", "16")), DB.NewDBParameter("@i48", Icon("icon48", "48")));
            var e = (Func<string, string>)HttpUtility.HtmlEncode;
            return JsonConvert.SerializeObject(new
            {
                AddedRows = new[] { new[] { "<img src=\"" + General.PathPrefix() + "images/" + e(Icon("icon16", "16")) + "\"/>", type.ToString(), e(name), e(Icon("icon10", "10")), e(Icon("icon16", "16")), e(Icon("icon48", "48")) } }
            });
        }

        /// <summary>Stores the edited cell: the column of the posted row that is missing (its cell held the editor) takes value.</summary>
        private static string EditAssetType(System.Collections.Specialized.NameValueCollection form)
        {
            var type = form["row_id"] ?? form["AssetType"];
            var locked = Locked(type);
            if (locked != null) return locked;
            var column = TypeColumns.FirstOrDefault(c => form[c] == null);
            var value = (form["value"] ?? "").Trim();
            if (column == null) return Error("Nothing to save.");
            if (value == "") return Error("A value is required.");
            DB.ExecuteNonQuery("UPDATE tsysAssetTypes SET " + column + " = @v WHERE AssetType = @t", DB.NewDBParameter("@v", value), DB.NewDBParameter("@t", int.Parse(type)));
            return HttpUtility.HtmlEncode(value);
        }

        private static string AddDevice(System.Collections.Specialized.NameValueCollection form)
        {
            var oid = (form["OID"] ?? "").Trim();
            if (oid == "") return Error("An SNMP OID is required.");
            if (!int.TryParse(form["assetType"], out var type) || !TypeExists(type)) return Error("Choose an asset type.");
            if (DB.ExecuteScalar("SELECT OID FROM tsysOidLookup WHERE OID = @o", DB.NewDBParameter("@o", oid)) != null) return Error("This OID is mapped already.");
            DB.ExecuteNonQuery("INSERT INTO tsysOidLookup (OID, ItemType, Model, Manufacturer, AllowOverwrite) VALUES (@o, @t, @m, @f, @a)",
                DB.NewDBParameter("@o", oid), DB.NewDBParameter("@t", type), DB.NewDBParameter("@m", (form["model"] ?? "").Trim()),
                DB.NewDBParameter("@f", (form["manufacturer"] ?? "").Trim()), DB.NewDBParameter("@a", form["allowOverwrite"] == "on"));
            return OidChanged(1);
        }

        private static string SaveOid(System.Collections.Specialized.NameValueCollection form)
        {
            var column = form["changedField"] == "oid" ? "OID" : form["changedField"] == "model" ? "Model" : form["changedField"] == "manufacturer" ? "Manufacturer" : null;
            var value = (form["value"] ?? "").Trim();
            if (column == null) return Error("Nothing to save.");
            if (column == "OID" && value == "") return Error("An SNMP OID is required.");
            if (column == "OID" && value != form["row_id"] && DB.ExecuteScalar("SELECT OID FROM tsysOidLookup WHERE OID = @o", DB.NewDBParameter("@o", value)) != null)
                return Error("This OID is mapped already.");
            var rows = DB.ExecuteNonQuery("UPDATE tsysOidLookup SET " + column + " = @v WHERE OID = @id", DB.NewDBParameter("@v", value), DB.NewDBParameter("@id", form["row_id"] ?? ""));
            if (rows == 0) return Error("This OID does not exist.");
            OidChanged(rows);
            return JsonConvert.SerializeObject(new { Error = false, AddedRows = new[] { new[] { HttpUtility.HtmlEncode(value) } } });
        }

        /// <summary>One page of the OID table, filtered per column (0 OID, 1 type name, 2 model, 3 manufacturer: contains; 4 Enabled/Disabled).</summary>
        private static string OidPage(HttpRequest request)
        {
            var where = new StringBuilder(" WHERE 1 = 1");
            var parameters = new List<IDbDataParameter>();
            void Contains(int column, string sql)
            {
                var search = request["sSearch_" + column];
                if (string.IsNullOrEmpty(search)) return;
                where.Append(" AND " + sql + " LIKE @s" + column);
                parameters.Add(DB.NewDBParameter("@s" + column, "%" + search + "%"));
            }
            Contains(0, "o.OID");
            Contains(1, "t.AssetTypename");
            Contains(2, "o.Model");
            Contains(3, "o.Manufacturer");
            if (request["sSearch_4"] == "Enabled" || request["sSearch_4"] == "Disabled") where.Append(" AND o.AllowOverwrite = " + (request["sSearch_4"] == "Enabled" ? "1" : "0"));
            const string from = " FROM tsysOidLookup o LEFT JOIN tsysAssetTypes t ON t.AssetType = o.ItemType";
            var total = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysOidLookup"));
            var filtered = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*)" + from + where, parameters.ToArray()));
            int.TryParse(request["iDisplayStart"], out var start);
            if (!int.TryParse(request["iDisplayLength"], out var length) || length <= 0) length = 40;
            var rows = DB.ExecuteDataset("SELECT o.OID, o.ItemType, t.AssetTypename, o.Model, o.Manufacturer, o.AllowOverwrite" + from + where +
                                         " ORDER BY o.OID LIMIT " + length + " OFFSET " + Math.Max(0, start), parameters.ToArray());
            var types = DB.ExecuteDataset("SELECT AssetTypename, AssetType FROM tsysAssetTypes ORDER BY AssetTypename").Rows.Cast<DataRow>().ToList();
            var e = (Func<object, string>)(v => HttpUtility.HtmlEncode(Convert.ToString(v)));
            var data = rows.Rows.Cast<DataRow>().Select(r => new Dictionary<string, object>
            {
                ["DT_RowId"] = r["OID"],
                ["0"] = e(r["OID"]),
                ["1"] = "<select class=\"SLassetType\">" + string.Concat(types.Select(t => "<option value=\"" + e(t["AssetType"]) + "\"" +
                        (Convert.ToInt32(t["AssetType"]) == Convert.ToInt32(r["ItemType"]) ? " selected=\"selected\"" : "") + ">" + e(t["AssetTypename"]) + "</option>")) + "</select>",
                ["2"] = e(r["Model"]),
                ["3"] = e(r["Manufacturer"]),
                ["4"] = "<input type=\"checkbox\"" + (Convert.ToBoolean(r["AllowOverwrite"]) ? " checked=\"checked\"" : "") + " />",
                ["5"] = "<a href=\"" + General.PathPrefix() + "Configuration/AssetMapping/AssetMappingActions.aspx?action=removesnmp\" class=\"removesnmp\"><img src=\"" +
                        General.PathPrefix() + "images/delete16.png\" /></a>",
            }).ToList();
            return JsonConvert.SerializeObject(new
            {
                sEcho = request["sEcho"], iTotalRecords = total, iTotalDisplayRecords = filtered, aaData = data,
                assettypes = types.Select(t => new object[] { t["AssetTypename"], t["AssetType"] }),
            });
        }

        private static string Form(params (string Id, string Label)[] fields) =>
            "<form id=\"Form1\" class=\"frmConfigPopup\"><table>" + string.Concat(fields.Select(f =>
                "<tr><td><label for=\"" + f.Id + "\">" + f.Label + ":</label></td><td><input type=\"text\" id=\"" + f.Id + "\" name=\"" + f.Id + "\"" +
                (f.Id == "name" ? " class=\"required\"" : "") + " /></td></tr>")) + "</table></form>";

        private static string DeviceForm()
        {
            var types = DB.ExecuteDataset("SELECT AssetTypename, AssetType FROM tsysAssetTypes ORDER BY AssetTypename").Rows.Cast<DataRow>();
            return "<form id=\"Addevice\" class=\"frmConfigPopup\"><table>" +
                   "<tr><td><label for=\"OID\">Snmp OID:</label></td><td><input type=\"text\" id=\"OID\" name=\"OID\" class=\"required\" /></td></tr>" +
                   "<tr><td><label for=\"assetType\">Type:</label></td><td><select id=\"assetType\" name=\"assetType\">" +
                   string.Concat(types.Select(t => "<option value=\"" + t["AssetType"] + "\">" + HttpUtility.HtmlEncode(t["AssetTypename"].ToString()) + "</option>")) + "</select></td></tr>" +
                   "<tr><td><label for=\"model\">Model:</label></td><td><input type=\"text\" id=\"model\" name=\"model\" /></td></tr>" +
                   "<tr><td><label for=\"manufacturer\">Manufacturer:</label></td><td><input type=\"text\" id=\"manufacturer\" name=\"manufacturer\" /></td></tr>" +
                   "<tr><td><label for=\"allowOverwrite\">Allow overwrite:</label></td><td><input type=\"checkbox\" id=\"allowOverwrite\" name=\"allowOverwrite\" /></td></tr>" +
                   "</table></form>";
        }
    }
}
