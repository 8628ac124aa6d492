using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>The asset pages configuration's actions (configuration/AssetPages/AssetpagesActions.aspx). action=save&amp;id=&amp;val= stores
    /// one setting (txtactionpath, txtwolport, Qrcodehostname; tblReporting). Dialog posts: addassetstate (statename, preserve),
    /// addassetaction (description, action, Icon, sortorder, enabled, Confirmation, advanced, ishyperlink), addtsysassetlinks (vendor,
    /// assetlink) add a row and answer it. Config table posts (action = the table's id, CHK/SELECT + id for its boxes and lists,
    /// del… for its delete links) edit or delete a row of tsysassetstates, tsysactions, tsysCustomNames or tsysassetlinks; the
    /// edited cell's new text comes as "value", the other cells under their column names. Built-in states (id below 10) and
    /// cloud states are not changed or deleted.</summary>
    public static class AssetpagesActions
    {
        private static readonly Dictionary<string, string> Settings = new Dictionary<string, string>
        { ["txtactionpath"] = "Actionpath", ["txtwolport"] = "WOLPort", ["Qrcodehostname"] = "Qrcodehostname" };

        // the editable columns of each table, by the name the page gives the cell
        private static readonly Dictionary<string, Dictionary<string, string>> Editable = new Dictionary<string, Dictionary<string, string>>
        {
            ["tblstates"] = new Dictionary<string, string> { ["Statename"] = "Statename" },
            ["edittsysactions"] = new Dictionary<string, string> { ["Description"] = "Description", ["aAction"] = "Action", ["Sortorder"] = "Sortorder" },
            ["tsysCustomNames"] = new Dictionary<string, string> { ["Displayname"] = "Displayname", ["Info"] = "Info", ["Values"] = "Tvalues" },
            ["tsysassetlinks"] = new Dictionary<string, string> { ["Vendor"] = "Vendor", ["Assetlink"] = "Assetlink" },
        };

        private static readonly Dictionary<string, string> Flags = new Dictionary<string, string>
        { ["Preserve"] = "PreserveOnRescan", ["enabled"] = "enabled", ["confirmation"] = "confirmation", ["advanced"] = "advanced", ["ishyperlink"] = "ishyperlink" };

        public static void Load(object sender, EventArgs e)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            var action = request["action"] ?? "";
            if (action == "save")
            {
                if (!Settings.TryGetValue(request["id"] ?? "", out var column)) return;
                object value = column == "WOLPort" ? (object)int.Parse(request["val"]) : request["val"] ?? "";
                DB.ExecuteNonQuery("UPDATE tblReporting SET " + column + " = @value", DB.NewDBParameter("@value", value));
                Answer(context, "");
                return;
            }
            if (request.HttpMethod != "POST") return;   // GET: the markup draws the add dialogs
            var ret = new JsReturnObject();
            var form = request.Form;
            switch (action)
            {
                case "addassetstate":
                    var name = (form["statename"] ?? "").Trim();
                    if (name.Length == 0) { ret.Error = true; ret.Emsg = Tr.Do("Please enter a state name"); break; }
                    var state = Convert.ToInt32(DB.ExecuteScalar("SELECT GREATEST(IFNULL(MAX(State), 0) + 1, 10) FROM tsysassetstates"));
                    var preserve = form["preserve"] == "on";
                    DB.ExecuteNonQuery("INSERT INTO tsysassetstates (State, Statename, PreserveOnRescan) VALUES (@state, @name, @preserve)",
                        DB.NewDBParameter("@state", state), DB.NewDBParameter("@name", name), DB.NewDBParameter("@preserve", preserve));
                    ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(name), state, "<input type=\"checkbox\" title=\"Preserve\" " + (preserve ? "checked=\"checked\"" : "") + "/>" });
                    break;
                case "addassetaction":
                    string description = (form["description"] ?? "").Trim(), command = (form["action"] ?? "").Trim();
                    if (description.Length == 0 || command.Length == 0) { ret.Error = true; ret.Emsg = Tr.Do("Please enter a description and an action"); break; }
                    int Flag(string key) => form[key] == "on" ? -1 : 0;
                    DB.ExecuteNonQuery("INSERT INTO tsysactions (Description, Action, Icon, Sortorder, enabled, confirmation, advanced, ishyperlink, pageindex) " +
                                       "VALUES (@description, @action, @icon, @sortorder, @enabled, @confirmation, @advanced, @ishyperlink, 1)",
                        DB.NewDBParameter("@description", description), DB.NewDBParameter("@action", command), DB.NewDBParameter("@icon", form["Icon"] ?? ""),
                        DB.NewDBParameter("@sortorder", int.Parse(form["sortorder"] ?? "1000")), DB.NewDBParameter("@enabled", Flag("enabled")),
                        DB.NewDBParameter("@confirmation", Flag("Confirmation")), DB.NewDBParameter("@advanced", Flag("advanced")), DB.NewDBParameter("@ishyperlink", Flag("ishyperlink")));
                    // the table's cells, its icon first (the script adds only the delete link to this table's rows)
                    var icon = HttpUtility.HtmlAttributeEncode(form["Icon"] ?? "");
                    var icons = string.Concat(System.IO.Directory.GetFiles(context.Server.MapPath("~/actions")).Select(System.IO.Path.GetFileName).Where(f => f != "Thumbs.db")
                        .Select(f => "<option value=\"" + HttpUtility.HtmlAttributeEncode(f) + "\"" + (f == form["Icon"] ? " selected='selected'" : "") + ">" + HttpUtility.HtmlEncode(f) + "</option>"));
                    string Box(string title, string key) => "<input title=\"" + title + "\" type=\"checkbox\" " + (Flag(key) == -1 ? "checked=\"checked\"" : "") + " />";
                    ret.AddedRows.Add(new object[] { "<img src=\"" + General.PathPrefix() + "actions/" + icon + "\" width=\"16\" height=\"16\" />", DB.ExecuteScalar("SELECT MAX(ActionID) FROM tsysactions"),
                        HttpUtility.HtmlEncode(description), HttpUtility.HtmlEncode(command), "<select title=\"Icon\" name=\"Icon\" style=\"font-size:11px;\">" + icons + "</select>",
                        int.Parse(form["sortorder"] ?? "1000"), Box("enabled", "enabled"), Box("confirmation", "Confirmation"), Box("advanced", "advanced"), Box("ishyperlink", "ishyperlink") });
                    break;
                case "addtsysassetlinks":
                    var vendor = (form["vendor"] ?? "").Trim();
                    if (vendor.Length == 0) { ret.Error = true; ret.Emsg = Tr.Do("Please enter a vendor"); break; }
                    DB.ExecuteNonQuery("INSERT INTO tsysassetlinks (Vendor, Assetlink) VALUES (@vendor, @link)", DB.NewDBParameter("@vendor", vendor), DB.NewDBParameter("@link", form["assetlink"] ?? ""));
                    ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(vendor), HttpUtility.HtmlEncode(form["assetlink"] ?? "") });
                    break;
                case "delstates":
                    DB.ExecuteNonQuery("DELETE FROM tsysassetstates WHERE State = @state AND State > 9 AND CloudId IS NULL", DB.NewDBParameter("@state", int.Parse(form["State"])));
                    break;
                case "deltsysactions":
                    DB.ExecuteNonQuery("DELETE FROM tsysactions WHERE ActionID = @id", DB.NewDBParameter("@id", int.Parse(form["actionid"])));
                    break;
                case "deltsysassetlinks":
                    DB.ExecuteNonQuery("DELETE FROM tsysassetlinks WHERE Vendor = @vendor", DB.NewDBParameter("@vendor", HttpUtility.HtmlDecode(form["Vendor"] ?? "")));
                    break;
                case "CHKtblstates":
                case "CHKedittsysactions":
                    foreach (var flag in Flags)
                    {
                        if (form[flag.Key] == null) continue;
                        var on = form[flag.Key] == "1";
                        if (action == "CHKtblstates")
                            DB.ExecuteNonQuery("UPDATE tsysassetstates SET PreserveOnRescan = @on WHERE State = @state", DB.NewDBParameter("@on", on), DB.NewDBParameter("@state", int.Parse(form["State"])));
                        else
                            DB.ExecuteNonQuery("UPDATE tsysactions SET " + flag.Value + " = @on WHERE ActionID = @id", DB.NewDBParameter("@on", on ? -1 : 0), DB.NewDBParameter("@id", int.Parse(form["actionid"])));
                    }
                    break;
                case "SELECTedittsysactions":
                    DB.ExecuteNonQuery("UPDATE tsysactions SET Icon = @icon WHERE ActionID = @id", DB.NewDBParameter("@icon", form["Icon"] ?? ""), DB.NewDBParameter("@id", int.Parse(form["actionid"])));
                    break;
                case "SELECTtsysCustomNames":
                    DB.ExecuteNonQuery("UPDATE tsysCustomNames SET Type = @type WHERE Customname = @name", DB.NewDBParameter("@type", int.Parse(form["Type"])), DB.NewDBParameter("@name", form["Customname"]));
                    break;
                default:
                    if (!Editable.TryGetValue(action, out var columns)) return;
                    Answer(context, Edit(action, columns, form, ret) ?? ret.GetJson());
                    return;
            }
            if (!ret.Error && (action == "addassetstate" || action == "delstates" || action == "CHKtblstates"))
                Controllers.UpdateController.Update(Enums.UpdateItem.AssetStates);   // the running service reloads the states (PreserveOnRescan)
            Answer(context, ret.GetJson());
        }

        /// <summary>Stores the edited cell (the editable column the post does not name) and returns its text, or null after an error.</summary>
        private static string Edit(string table, Dictionary<string, string> columns, System.Collections.Specialized.NameValueCollection form, JsReturnObject ret)
        {
            string edited = null;
            foreach (var column in columns.Keys) if (form[column] == null) edited = column;
            if (edited == null) return "";
            var value = (form["value"] ?? "").Trim();
            string Key(string column) => HttpUtility.HtmlDecode(column == edited ? form["originalvalue"] : form[column]);
            string where; object key;
            switch (table)
            {
                case "tblstates":
                    if (value.Length == 0) { ret.Error = true; ret.Emsg = Tr.Do("Please enter a state name"); return null; }
                    where = "State = @key AND State > 9 AND CloudId IS NULL"; key = int.Parse(form["State"]); break;
                case "edittsysactions":
                    if (edited == "Sortorder" && !int.TryParse(value, out _)) { ret.Error = true; ret.Emsg = Tr.Do("The sort order is a number"); return null; }
                    where = "ActionID = @key"; key = int.Parse(form["actionid"]); break;
                case "tsysCustomNames":
                    where = "Customname = @key"; key = form["Customname"]; break;
                default:
                    where = "Vendor = @key"; key = Key("Vendor"); break;
            }
            var target = table == "tblstates" ? "tsysassetstates" : table == "edittsysactions" ? "tsysactions" : table;
            if (DB.ExecuteNonQuery("UPDATE " + target + " SET " + columns[edited] + " = @value WHERE " + where,
                    DB.NewDBParameter("@value", HttpUtility.HtmlDecode(value)), DB.NewDBParameter("@key", key)) == 0 && table == "tblstates")
            {
                ret.Error = true;
                ret.Emsg = Tr.Do("Built-in and cloud states cannot be changed");
                return null;
            }
            return value;
        }

        private static void Answer(HttpContext context, string text)
        {
            context.Response.Clear();
            context.Response.Write(text);
            context.Response.End();
        }
    }
}
