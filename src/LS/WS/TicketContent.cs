using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using LS.WS.Exclude;

namespace LS.WS
{
    /// <summary>The ticket content page (configuration/TicketContent): teams with their ticket types (one row per team and type, a
    /// team's rows together), ticket types with their defaults, the active agents, ticket states, priorities, template categories,
    /// the helpdesk settings row and the icon files of helpdesk/icons.</summary>
    public static class TicketContent
    {
        public static void Load(ref DataTable dsTeams, ref DataTable dsTypes, ref DataTable dsAgents, ref DataTable dsStates, ref DataTable dsPriorities,
            ref DataTable dsTemplateCategories, ref DataTable dsSetup, ref List<string> icons)
        {
            dsTeams = DB.ExecuteDataset("SELECT htblteams.teamid, htblteams.teamname, htblteams.color, htbltickettypes.typename FROM htblteams " +
                                        "LEFT JOIN htbltickettypeteams ON htbltickettypeteams.teamid = htblteams.teamid " +
                                        "LEFT JOIN htbltickettypes ON htbltickettypes.tickettypeid = htbltickettypeteams.tickettypeid " +
                                        "ORDER BY htblteams.teamname, htblteams.teamid, htbltickettypes.typename");
            dsTypes = DB.ExecuteDataset("SELECT tickettypeid, typename, icon, agentid, teamid, notetype, initialdescription, extraticketoptions, initialpriority, " +
                                        "addccusers, enabled, ignoredefaultstate, timeworked, replacementid FROM htbltickettypes ORDER BY typename");
            dsAgents = DB.ExecuteDataset("SELECT htblagents.agentid, htblusers.name, htblagents.active FROM htblagents INNER JOIN htblusers ON htblusers.userid = htblagents.userid " +
                                         "ORDER BY htblusers.name");
            dsStates = DB.ExecuteDataset("SELECT ticketstateid, statename, color, description, isdefault AS `default`, clientreplies, trackaswork, replacementid, sortorder " +
                                         "FROM htblticketstates ORDER BY sortorder, statename");
            dsPriorities = DB.ExecuteDataset("SELECT priority, name, color, sortorder FROM htblpriorities ORDER BY sortorder, name");
            dsTemplateCategories = DB.ExecuteDataset("SELECT categoryid, name FROM htbltemplatecategories ORDER BY name");
            dsSetup = DB.ExecuteDataset("SELECT defaulttickettype, defaultpriority, defaultsourceid FROM htblsettings");
            var folder = HttpContext.Current.Server.MapPath("~/helpdesk/icons");
            icons = Directory.Exists(folder) ? Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n).ToList() : new List<string>();
        }

        /// <summary>The page's colour pickers (TicketContentActions.aspx?action=teamcolor|statecolor|prioritycolor&amp;id=, POST color): the
        /// colour of that team, ticket state or priority. Other actions are not answered here.</summary>
        public static void SaveColor(HttpRequest request)
        {
            var table = request["action"] == "teamcolor" ? "htblteams SET color = @color WHERE teamid"
                : request["action"] == "statecolor" ? "htblticketstates SET color = @color WHERE ticketstateid"
                : request["action"] == "prioritycolor" ? "htblpriorities SET color = @color WHERE priorityid" : null;
            if (table == null || request.HttpMethod != "POST" || !int.TryParse(request["id"], out var id)) return;
            DB.ExecuteNonQuery("UPDATE " + table + " = @id", DB.NewDBParameter("@color", request.Form["color"] ?? "#000000"), DB.NewDBParameter("@id", id));
        }

        /// <summary>The config-table posts of the page's tables (041's ConfigTable script: action = the table's id for a cell edit, whose text
        /// is "value" while the edited cell's own field is not posted; CHK/SELECT + id for a box or list, posted under its title; a delete
        /// link's rel), answered as {Error, Emsg, AddedRows} (a cell edit: its new text): names of teams (tblteams), ticket types, states,
        /// priorities, sources and template categories (editcategories), a state's or source's description; a type's selects and boxes
        /// (<see cref="TypeFields"/>; a type's team also becomes its one row of htbltickettypeteams, whose team cells typeteamchange then
        /// answers as [teamid, types]); a state's default or client-reply state (statedefault, clientreplies: that state only), its
        /// work tracking (statework) and replacement (differentstate); a source's icon (sourceicon); delCat: a template category with
        /// its templates. An empty name, a row that is gone or a setting the table lacks is refused.</summary>
        public static void TableActions(HttpRequest request)
        {
            if (request.HttpMethod != "POST") return;
            var form = request.Form;
            var ret = new JsReturnObject();
            switch (request["action"])
            {
                case "tblteams":
                    EditCell(ret, "htblteams SET teamname", "teamid", form["teamid"], form["value"], Tr.Do("Please enter a team name."));
                    break;
                case "tbltickettypes":
                    EditCell(ret, "htbltickettypes SET typename", "tickettypeid", form["tickettypeid"], form["value"], Tr.Do("Please enter a name."));
                    break;
                case "tblticketstates":
                    EditCell(ret, "htblticketstates SET " + (form["statename"] == null ? "statename" : "description"), "ticketstateid", form["ticketstateid"], form["value"],
                        form["statename"] == null ? Tr.Do("Please enter a name.") : null);
                    break;
                case "tblpriorities":
                    EditCell(ret, "htblpriorities SET priorityname", "priorityid", form["priority"], form["value"], Tr.Do("Please enter a name."));
                    break;
                case "tblticketsources":
                    EditCell(ret, "htblsource SET " + (form["name"] == null ? "name" : "description"), "sourceid", form["sourceid"], form["value"],
                        form["name"] == null ? Tr.Do("Please enter a name.") : null);
                    break;
                case "editcategories":
                    EditCell(ret, "htbltemplatecategories SET name", "categoryid", form["categoryid"], form["value"], Tr.Do("Please enter a name."));
                    break;
                case "SELECTtbltickettypes":
                case "CHKtbltickettypes":
                    var field = TypeFields.Keys.FirstOrDefault(k => form[k] != null);
                    if (field == null || (field != "icon" && !int.TryParse(form[field], out _))) { ret.Error = true; ret.Emsg = Tr.Do("This setting does not exist."); break; }
                    var value = field == "icon" ? (form[field] == "0" ? "" : form[field])
                        : int.Parse(form[field]) == 0 && (field == "defagent" || field == "showdifferenttype") ? (object)DBNull.Value : int.Parse(form[field]);
                    if (!Update(ret, "htbltickettypes SET " + TypeFields[field] + " = @value WHERE tickettypeid", form["tickettypeid"], value)) break;
                    if (field == "agentteam")
                        DB.ExecuteNonQuery("DELETE FROM htbltickettypeteams WHERE tickettypeid = @id; INSERT INTO htbltickettypeteams (tickettypeid, teamid) VALUES (@id, @team)",
                            DB.NewDBParameter("@id", int.Parse(form["tickettypeid"])), DB.NewDBParameter("@team", value));
                    break;
                case "typeteamchange":
                    foreach (DataRow team in DB.ExecuteDataset("SELECT t.teamid, IFNULL(GROUP_CONCAT(tt.typename ORDER BY tt.typename SEPARATOR ', '), '') AS types FROM htblteams t " +
                                                               "LEFT JOIN htbltickettypeteams x ON x.teamid = t.teamid LEFT JOIN htbltickettypes tt ON tt.tickettypeid = x.tickettypeid GROUP BY t.teamid").Rows)
                        ret.AddedRows.Add(new object[] { team["teamid"].ToString(), HttpUtility.HtmlEncode(team["types"]) });
                    break;
                case "CHKtblticketstates":
                    var only = form["statedefault"] == "1" ? "isdefault" : form["clientreplies"] == "1" ? "clientreplies" : null;
                    if (only != null)
                    {
                        if (Update(ret, "htblticketstates SET " + only + " = 1 WHERE ticketstateid", form["ticketstateid"], 1))
                            DB.ExecuteNonQuery("UPDATE htblticketstates SET " + only + " = 0 WHERE ticketstateid <> @id", DB.NewDBParameter("@id", int.Parse(form["ticketstateid"])));
                    }
                    else if (form["statework"] != null) Update(ret, "htblticketstates SET trackaswork = @value WHERE ticketstateid", form["ticketstateid"], form["statework"] == "1");
                    else { ret.Error = true; ret.Emsg = Tr.Do("This setting does not exist."); }
                    break;
                case "SELECTtblticketstates":
                    int.TryParse(form["differentstate"], out var replacement);
                    Update(ret, "htblticketstates SET replacementid = @value WHERE ticketstateid", form["ticketstateid"], replacement == 0 ? (object)DBNull.Value : replacement);
                    break;
                case "SELECTtblticketsources":
                    Update(ret, "htblsource SET icon = @value WHERE sourceid", form["sourceid"], form["sourceicon"] == "0" ? "" : form["sourceicon"] ?? "");
                    break;
                case "delCat":
                    if (!int.TryParse(form["categoryid"], out var category) ||
                        DB.ExecuteNonQuery("DELETE FROM htbltemplatecategories WHERE categoryid = @id", DB.NewDBParameter("@id", category)) == 0)
                    { ret.Error = true; ret.Emsg = Tr.Do("This item does not exist."); break; }
                    DB.ExecuteNonQuery("DELETE FROM htbltemplates WHERE categoryid = @id", DB.NewDBParameter("@id", category));
                    break;
                default:
                    return;
            }
            var response = HttpContext.Current.Response;
            response.Clear();
            response.Write(ret.GetJson());
            response.End();
        }

        /// <summary>The ticket types' selects and boxes (their title) and the htbltickettypes column each sets; defagent and showdifferenttype
        /// 0 is none (NULL), icon 0 no icon.</summary>
        private static readonly Dictionary<string, string> TypeFields = new Dictionary<string, string>
        {
            ["defagent"] = "agentid", ["icon"] = "icon", ["agentteam"] = "teamid", ["defnotetype"] = "notetype", ["initialdescription"] = "initialdescription",
            ["extraticketoptions"] = "extraticketoptions", ["showdifferenttype"] = "replacementid", ["addccusers"] = "addccusers", ["initialpriority"] = "initialpriority",
            ["ignoredefaultstate"] = "ignoredefaultstate", ["timeworked"] = "timeworked", ["enabled"] = "enabled",
        };

        /// <summary>A cell edit of a config table: <paramref name="update"/> ("table SET column") of the row whose <paramref name="idColumn"/> is
        /// <paramref name="id"/> takes the trimmed value, answered as the cell's text; empty is refused with <paramref name="required"/> when
        /// given. Also the helpdesk users page's team names (HelpdeskUsersActions).</summary>
        public static void EditCell(JsReturnObject ret, string update, string idColumn, string id, string value, string required)
        {
            value = (value ?? "").Trim();
            if (required != null && value.Length == 0) { ret.Error = true; ret.Emsg = required; return; }
            if (Update(ret, update + " = @value WHERE " + idColumn, id, value)) ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(value) });
        }

        /// <summary>"UPDATE <paramref name="set"/> = @id" with @value; false (and the error answered) when no row has that id.</summary>
        private static bool Update(JsReturnObject ret, string set, string id, object value)
        {
            if (int.TryParse(id, out var rowId) && DB.ExecuteNonQuery("UPDATE " + set + " = @id", DB.NewDBParameter("@value", value), DB.NewDBParameter("@id", rowId)) > 0) return true;
            ret.Error = true;
            ret.Emsg = Tr.Do("This item does not exist.");
            return false;
        }

        /// <summary>The file name of an icon path as stored (a name, or a path under helpdesk/icons).</summary>
        public static string getFileName(string icon) => Path.GetFileName((icon ?? "").Replace('\\', '/'));
    }
}
