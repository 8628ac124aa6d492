using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using Newtonsoft.Json;

namespace LS.CF
{
    /// <summary>The user pages' actions (configuration/UserPages/UserpagesActions.aspx).
    /// User actions (tsysUserActions, the config table editTsysuseractions; a row is known by its description):
    /// action=adduseraction posted (Description, aAction, Sortorder, Enabled, Confirmation, Advanced, ishyperlink) adds one and answers its row;
    /// action=editTsysuseractions stores an edited cell (value), CHKeditTsysuseractions a check box, SELECTeditTsysuseractions the icon;
    /// delTsysuseractions removes the row.
    /// Allowed administrators (tsysadmins): action=getallowedadmins lists a page of 100 (sort 2 domain, 3 name; order; dom and name
    /// filters) with the total; action=actallowedadminadd posted (Domain, AdminName, id 0 for a new one) stores one; deladmin (IDdom) removes one.</summary>
    public static class UserpagesActions
    {
        private static readonly Dictionary<string, string> Columns = new Dictionary<string, string>
        {
            ["Description"] = "Description", ["aAction"] = "Action", ["Sortorder"] = "Sortorder",
            ["enabled"] = "enabled", ["confirmation"] = "confirmation", ["advanced"] = "Advanced", ["ishyperlink"] = "ishyperlink", ["Icon"] = "icon",
        };

        public static void Load(object sender, EventArgs e, ref DataTable dsAdmins, ref int count)
        {
            var request = HttpContext.Current.Request;
            if (request["action"] == "getallowedadmins")
            {
                var where = " WHERE Domain LIKE @dom AND AdminName LIKE @name";
                var filter = new[] { DB.NewDBParameter("@dom", "%" + (request["dom"] ?? "") + "%"), DB.NewDBParameter("@name", "%" + (request["name"] ?? "") + "%") };
                count = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysadmins" + where, filter));
                var order = (request["sort"] == "3" ? "AdminName" : "Domain") + (request["order"] == "desc" ? " DESC" : " ASC");
                int.TryParse(request["page"], out var page);
                dsAdmins = DB.ExecuteDataset("SELECT ID, Domain, AdminName FROM tsysadmins" + where + " ORDER BY " + order + " LIMIT 100 OFFSET " + Math.Max(0, page) * 100,
                    DB.NewDBParameter("@dom", "%" + (request["dom"] ?? "") + "%"), DB.NewDBParameter("@name", "%" + (request["name"] ?? "") + "%"));
                return;
            }
            if (request.HttpMethod != "POST") return;
            var form = request.Form;
            string answer;
            switch (request["action"])
            {
                case "adduseraction":
                    if (string.IsNullOrWhiteSpace(form["Description"]) || !int.TryParse(form["Sortorder"], out var sortorder))
                    {
                        answer = JsonConvert.SerializeObject(new { Error = true, Emsg = "A description and a numeric sort order are required." });
                        break;
                    }
                    if (Find(form["Description"]) != null)
                    {
                        answer = JsonConvert.SerializeObject(new { Error = true, Emsg = "A user action with this description exists already." });
                        break;
                    }
                    DB.ExecuteNonQuery("INSERT INTO tsysUserActions (Description, Action, Sortorder, enabled, confirmation, Advanced, ishyperlink) " +
                                       "VALUES (@d, @a, @s, @en, @c, @adv, @h)",
                        DB.NewDBParameter("@d", form["Description"].Trim()), DB.NewDBParameter("@a", form["aAction"] ?? ""), DB.NewDBParameter("@s", sortorder),
                        DB.NewDBParameter("@en", Checked(form["Enabled"])), DB.NewDBParameter("@c", Checked(form["Confirmation"])),
                        DB.NewDBParameter("@adv", Checked(form["Advanced"])), DB.NewDBParameter("@h", Checked(form["ishyperlink"])));
                    string Box(string title, string value) =>
                        "<input title=\"" + title + "\" type=\"checkbox\" " + (Checked(value) ? "checked='checked'" : "") + " />";
                    answer = JsonConvert.SerializeObject(new
                    {
                        AddedRows = new[]
                        {
                            new[]
                            {
                                "<img src=\"" + General.PathPrefix() + "actions/action.png\" width=\"16\" height=\"16\" />", HttpUtility.HtmlEncode(form["Description"].Trim()),
                                HttpUtility.HtmlEncode(form["aAction"] ?? ""), "", sortorder.ToString(), Box("enabled", form["Enabled"]),
                                Box("confirmation", form["Confirmation"]), Box("advanced", form["Advanced"]), Box("ishyperlink", form["ishyperlink"]),
                            }
                        }
                    });
                    break;
                case "editTsysuseractions":
                case "CHKeditTsysuseractions":
                case "SELECTeditTsysuseractions":
                    answer = Edit(form);
                    break;
                case "delTsysuseractions":
                    DB.ExecuteNonQuery("DELETE FROM tsysUserActions WHERE Description = @d", DB.NewDBParameter("@d", HttpUtility.HtmlDecode(form["Description"] ?? "")));
                    answer = JsonConvert.SerializeObject(new { Error = false });
                    break;
                case "actallowedadminadd":
                    var domain = (form["Domain"] ?? "").Trim();
                    var name = (form["AdminName"] ?? "").Trim();
                    int.TryParse(request["id"], out var id);
                    if (domain == "" || name == "")
                        answer = JsonConvert.SerializeObject(new { Error = true, Emsg = "Fill in the domain or computer and the administrator account." });
                    else if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysadmins WHERE Domain = @d AND AdminName = @n AND ID <> @id",
                                 DB.NewDBParameter("@d", domain), DB.NewDBParameter("@n", name), DB.NewDBParameter("@id", id))) > 0)
                        answer = JsonConvert.SerializeObject(new { Error = true, Emsg = "This administrator is allowed already." });
                    else
                    {
                        DB.ExecuteNonQuery(id == 0 ? "INSERT INTO tsysadmins (Domain, AdminName) VALUES (@d, @n)" : "UPDATE tsysadmins SET Domain = @d, AdminName = @n WHERE ID = @id",
                            DB.NewDBParameter("@d", domain), DB.NewDBParameter("@n", name), DB.NewDBParameter("@id", id));
                        answer = JsonConvert.SerializeObject(new { Error = false });
                    }
                    break;
                case "deladmin":
                    int.TryParse(form["IDdom"], out var adminId);
                    DB.ExecuteNonQuery("DELETE FROM tsysadmins WHERE ID = @id", DB.NewDBParameter("@id", adminId));
                    answer = JsonConvert.SerializeObject(new { Error = false });
                    break;
                default:
                    return;
            }
            var response = HttpContext.Current.Response;
            response.Clear();
            response.Write(answer);
            response.End();
        }

        private static bool Checked(string value) => value == "on" || value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);

        private static object Find(string description) =>
            DB.ExecuteScalar("SELECT ActionID FROM tsysUserActions WHERE Description = @d", DB.NewDBParameter("@d", description));

        /// <summary>Stores the changed value of a row (known by its description; the edited description comes as originalvalue):
        /// a check box or the icon under its title, an edited cell as value under the column missing from the posted row.</summary>
        private static string Edit(System.Collections.Specialized.NameValueCollection form)
        {
            var description = HttpUtility.HtmlDecode(form["Description"] ?? form["originalvalue"] ?? "");
            if (Find(description) == null) return JsonConvert.SerializeObject(new { Error = true, Emsg = "This user action does not exist." });
            string column = null, value = null;
            if (form["action"] == "editTsysuseractions")
            {
                foreach (var key in new[] { "Description", "aAction", "Sortorder" })
                    if (form[key] == null) { column = Columns[key]; value = form["value"]; }
                if (column == "Sortorder" && !int.TryParse(value, out _)) return JsonConvert.SerializeObject(new { Error = true, Emsg = "The sort order must be a number." });
                if (column == "Description" && string.IsNullOrWhiteSpace(value)) return JsonConvert.SerializeObject(new { Error = true, Emsg = "A description is required." });
            }
            else
                foreach (var key in new[] { "enabled", "confirmation", "advanced", "ishyperlink", "Icon" })
                    if (form[key] != null) { column = Columns[key]; value = form[key]; }
            if (column == null) return JsonConvert.SerializeObject(new { Error = true, Emsg = "Nothing to save." });
            DB.ExecuteNonQuery("UPDATE tsysUserActions SET " + column + " = @value WHERE Description = @d",
                DB.NewDBParameter("@value", value), DB.NewDBParameter("@d", description));
            return form["action"] == "editTsysuseractions" ? HttpUtility.HtmlEncode(value) : JsonConvert.SerializeObject(new { Error = false });
        }
    }
}
