using System;
using System.Data;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.WS.Exclude;
using Newtonsoft.Json;

namespace LS.CF
{
    /// <summary>The helpdesk users' actions (configuration/HelpdeskUsers/HelpdeskUsersActions.aspx), for a user who may configure:
    /// the dialogs' forms on GET (addadclients gets the AD users and their domains the picker lists; showadusers answers a page of
    /// them: username, dom, page, display), and the posts of the helpdesk users page, answered as {Error, Emsg, AddedRows}:
    /// selectteams (the "Make agent" team picker; type=promote&amp;uid=: stores the chosen role and e-mail, answers the teams and
    /// leaders); changeuserrole (id, toagent 1/0; teams, leaders: makes the user an agent in those teams, or a user again);
    /// changeteams (id; teams, leaders: the agent's teams, answered as the list's team cell); agentactivity (id, active 1/0);
    /// editclientdata (id; displayname, email, description, address, telephone, mobile, fax, company, department, info, and a lock
    /// box per field but info that keeps it as typed); copyfromagent (id; agentselect: that agent's teams, notifications and shortcuts
    /// are copied to agent id); addadclients (userSelect: the picked AD users become helpdesk users); addteam (teamname, color,
    /// typeids: a new team, answered as its row of the teams table); teamcolor (id; color); the config-table script's posts (041):
    /// tblteams and tblpermissions (a team's or role's name cell: value; teamid, permissionid) and delpermission (permissionid: the role
    /// goes, with its permissions and members, and its users are left without a role). An agent is active only while agent
    /// licences are left (or during an agent trial): the licence (License) decides, so without a valid licence a new agent stays
    /// inactive and none can be activated.</summary>
    public static class HelpdeskUsersActions
    {
        public static void Load(object sender, EventArgs e, ref DataTable data, ref DataTable userdoms)
        {
            User.Current().CheckRoleRedirect(Enums.Permission.Configuration);
            var context = HttpContext.Current;
            var request = context.Request;
            var action = request["action"];
            if (request.HttpMethod != "POST")
            {
                if (action == "addadclients")
                {
                    userdoms = DB.ExecuteDataset("SELECT Userdomain FROM tblADUsers GROUP BY Userdomain");
                    data = DB.ExecuteDataset("SELECT Username, Userdomain, Displayname FROM tblADUsers ORDER BY Displayname");
                }
                else if (action == "showadusers") Answer(context, ShowAdUsers(request));
                return;
            }
            var ret = new JsReturnObject();
            switch (action)
            {
                case "selectteams":
                    if (request["type"] == "promote" && int.TryParse(request["uid"], out var uid))
                    {
                        if (!string.IsNullOrEmpty(request.Form["email"]))
                            DB.ExecuteNonQuery("UPDATE htblusers SET email = @email WHERE userid = @id", DB.NewDBParameter("@email", request.Form["email"]), DB.NewDBParameter("@id", uid));
                        if (int.TryParse(request.Form["agentrole"], out var role) && role != 0)
                            DB.ExecuteNonQuery("UPDATE htblusers SET roleid = @role WHERE userid = @id", DB.NewDBParameter("@role", role), DB.NewDBParameter("@id", uid));
                    }
                    ret.AddedRows.Add(new object[] { request.Form["teams"] ?? "", request.Form["leaders"] ?? "" });
                    break;
                case "changeuserrole":
                    var userId = int.Parse(request["id"]);
                    if (request["toagent"] == "1")
                    {
                        if (IsAgent(userId)) { ret.Error = true; ret.Emsg = Tr.Do("This user is already an agent."); break; }
                        var active = AgentLicenseLeft();
                        DB.ExecuteNonQuery("INSERT INTO htblagents (userid, active) VALUES (@id, @active)", DB.NewDBParameter("@id", userId), DB.NewDBParameter("@active", active));
                        SetTeams(userId, request.Form["teams"], request.Form["leaders"]);
                        ret.Emsg = active.ToString();
                    }
                    else
                    {
                        DB.ExecuteNonQuery("DELETE FROM htblagentteam WHERE agentid = @id", DB.NewDBParameter("@id", userId));
                        DB.ExecuteNonQuery("DELETE FROM htblagents WHERE userid = @id", DB.NewDBParameter("@id", userId));
                    }
                    break;
                case "changeteams":
                    var agentId = int.Parse(request["id"]);
                    if (!IsAgent(agentId)) { ret.Error = true; ret.Emsg = Tr.Do("This user is not an agent."); break; }
                    SetTeams(agentId, request.Form["teams"], request.Form["leaders"]);
                    ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(Convert.ToString(DB.ExecuteScalar(
                        "SELECT IFNULL(GROUP_CONCAT(t.teamname ORDER BY t.teamname SEPARATOR ', '), '') FROM htblagentteam x JOIN htblteams t ON t.teamid = x.teamid WHERE x.agentid = @id",
                        DB.NewDBParameter("@id", agentId)))) });
                    break;
                case "agentactivity":
                    var id = int.Parse(request["id"]);
                    if (request["active"] == "1" && !AgentLicenseLeft()) { ret.Error = true; ret.Emsg = Tr.Do("There are no more agent licenses left."); }
                    else DB.ExecuteNonQuery("UPDATE htblagents SET active = @active WHERE userid = @id", DB.NewDBParameter("@active", request["active"] == "1"), DB.NewDBParameter("@id", id));
                    break;
                case "addteam":
                    var teamName = (request.Form["teamname"] ?? "").Trim();
                    if (teamName.Length == 0) { ret.Error = true; ret.Emsg = Tr.Do("Please enter a team name."); break; }
                    var color = request.Form["color"] ?? "#000000";
                    DB.ExecuteNonQuery("INSERT INTO htblteams (teamname, color) VALUES (@name, @color)", DB.NewDBParameter("@name", teamName), DB.NewDBParameter("@color", color));
                    var teamId = Convert.ToInt32(DB.ExecuteScalar("SELECT MAX(teamid) FROM htblteams WHERE teamname = @name", DB.NewDBParameter("@name", teamName)));
                    foreach (var type in (request.Form["typeids"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Where(t => int.TryParse(t, out _)))
                        DB.ExecuteNonQuery("INSERT IGNORE INTO htbltickettypeteams (tickettypeid, teamid) VALUES (@type, @team)", DB.NewDBParameter("@type", int.Parse(type)), DB.NewDBParameter("@team", teamId));
                    var typeNames = Convert.ToString(DB.ExecuteScalar("SELECT IFNULL(GROUP_CONCAT(tt.typename ORDER BY tt.typename SEPARATOR ', '), '') FROM htbltickettypeteams x JOIN htbltickettypes tt ON tt.tickettypeid = x.tickettypeid WHERE x.teamid = @team",
                        DB.NewDBParameter("@team", teamId)));
                    ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(teamName), teamId,
                        "<input type=\"text\" data-type=\"teamcolor\" data-id=\"" + teamId + "\" class=\"colorSelect stylish\" style=\"background-color: " + HttpUtility.HtmlAttributeEncode(color) + "; color: " + HttpUtility.HtmlAttributeEncode(color) + ";\"/>",
                        HttpUtility.HtmlEncode(typeNames) });
                    break;
                case "teamcolor":
                    var colorTeam = int.Parse(request["id"]);
                    DB.ExecuteNonQuery("UPDATE htblteams SET color = @color WHERE teamid = @id", DB.NewDBParameter("@color", request.Form["color"] ?? "#000000"), DB.NewDBParameter("@id", colorTeam));
                    var team = DB.ExecuteDataset("SELECT teamname, color FROM htblteams WHERE teamid = @id", DB.NewDBParameter("@id", colorTeam));
                    if (team.Rows.Count == 0) { ret.Error = true; ret.Emsg = Tr.Do("This team does not exist."); break; }
                    ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(team.Rows[0]["teamname"]), team.Rows[0]["color"] });
                    break;
                case "editclientdata":
                    var editId = int.Parse(request["id"]);
                    if (DB.ExecuteDataset("SELECT userid FROM htblusers WHERE userid = @id", DB.NewDBParameter("@id", editId)).Rows.Count == 0)
                    { ret.Error = true; ret.Emsg = Tr.Do("This user does not exist."); break; }
                    var locked = UserFields.Where(f => f != "info").ToArray();
                    var parameters = UserFields.Select(f => DB.NewDBParameter("@" + f, request.Form[f == "name" ? "displayname" : f] ?? ""))
                        .Concat(locked.Select(f => DB.NewDBParameter("@" + f + "Lock", request.Form[f + "lock"] != null))).Concat(new[] { DB.NewDBParameter("@id", editId) });
                    DB.ExecuteNonQuery("UPDATE htblusers SET " + string.Join(", ", UserFields.Select(f => f + " = @" + f).Concat(locked.Select(f => f + "Lock = @" + f + "Lock"))) +
                                       " WHERE userid = @id", parameters.ToArray());
                    ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(request.Form["displayname"] ?? ""), HttpUtility.HtmlEncode(request.Form["email"] ?? "") });
                    break;
                case "copyfromagent":
                    if (!int.TryParse(request.Form["agentselect"], out var from)) { ret.Error = true; ret.Emsg = Tr.Do("Please select an agent."); break; }
                    var to = int.Parse(request["id"]);
                    if (!IsAgent(from) || !IsAgent(to)) { ret.Error = true; ret.Emsg = Tr.Do("This user is not an agent."); break; }
                    DB.ExecuteNonQuery("DELETE FROM htblagentteam WHERE agentid = @to", DB.NewDBParameter("@to", to));
                    DB.ExecuteNonQuery("INSERT INTO htblagentteam (agentid, teamid, webroleid) SELECT @to, teamid, webroleid FROM htblagentteam WHERE agentid = @from",
                        DB.NewDBParameter("@to", to), DB.NewDBParameter("@from", from));
                    DB.ExecuteNonQuery("UPDATE htblagents t JOIN htblagents f ON f.userid = @from SET " + string.Join(", ", AgentSettings.Select(c => "t." + c + " = f." + c)) + " WHERE t.userid = @to",
                        DB.NewDBParameter("@to", to), DB.NewDBParameter("@from", from));
                    break;
                case "addadclients":
                    foreach (var picked in (request.Form["userSelect"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        var parts = picked.Split(new[] { "|||" }, StringSplitOptions.None);
                        if (parts.Length != 2) continue;
                        DB.ExecuteNonQuery("INSERT IGNORE INTO htblusers (username, userdomain, name, email) SELECT Username, Userdomain, Displayname, Email FROM tblADusers WHERE Username = @username AND Userdomain = @userdomain",
                            DB.NewDBParameter("@username", parts[0]), DB.NewDBParameter("@userdomain", parts[1]));
                    }
                    if (string.IsNullOrEmpty(request.Form["userSelect"])) { ret.Error = true; ret.Emsg = Tr.Do("Please select a user."); }
                    break;
                case "tblteams":   // the teams table's name cell (041's config-table script: value, teamid)
                    WS.TicketContent.EditCell(ret, "htblteams SET teamname", "teamid", request.Form["teamid"], request.Form["value"], Tr.Do("Please enter a team name."));
                    break;
                case "tblpermissions":   // the roles table's name cell (value, permissionid: the role)
                    WS.TicketContent.EditCell(ret, "tsysroles SET name", "roleid", request.Form["permissionid"], request.Form["value"], Tr.Do("Please enter a role name."));
                    break;
                case "delpermission":   // the roles table's delete link: the role, its permissions and members; its users keep no role
                    if (!int.TryParse(request.Form["permissionid"], out var roleId) ||
                        DB.ExecuteNonQuery("DELETE FROM tsysroles WHERE roleid = @id", DB.NewDBParameter("@id", roleId)) == 0)
                    { ret.Error = true; ret.Emsg = Tr.Do("This role does not exist."); break; }
                    DB.ExecuteNonQuery("DELETE FROM tsysrolepermissions WHERE roleid = @id; DELETE FROM tsysRoleMembers WHERE RoleID = @id; UPDATE htblusers SET roleid = NULL WHERE roleid = @id",
                        DB.NewDBParameter("@id", roleId));
                    break;
                default:
                    return;
            }
            Answer(context, ret);
        }

        /// <summary>The helpdesk user's fields the edit dialog posts (name as displayname), each with its lock box (field + "lock") but info.</summary>
        private static readonly string[] UserFields = { "name", "email", "description", "address", "telephone", "mobile", "fax", "company", "department", "info" };

        /// <summary>An agent's configuration besides its teams: its e-mail notifications and shortcuts.</summary>
        private static readonly string[] AgentSettings = { "emailoncreation", "emailonassigned", "emailonstatechange", "emailonteamchange", "emailonmyupdate",
            "emailonagentupdate", "emailonclientupdate", "shortcuts" };

        private static void Answer(HttpContext context, JsReturnObject ret) => Answer(context, ret.GetJson());

        private static void Answer(HttpContext context, string json)
        {
            context.Response.Clear();
            context.Response.Write(json);
            context.Response.End();
        }

        private static bool IsAgent(int userId) =>
            Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM htblagents WHERE userid = @id", DB.NewDBParameter("@id", userId))) > 0;

        /// <summary>Whether one more agent may be active: during an agent trial, or while fewer agents are active than licensed.</summary>
        private static bool AgentLicenseLeft()
        {
            var license = CacheController.GetFromCache(Enums.CacheItem.License) as License ?? License.Load();
            var activeAgents = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(agentid) FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid WHERE htblusers.userid > 0 AND active = 1"));
            return license.AgentTrial || activeAgents < license.LicensedAgents;
        }

        /// <summary>Replaces the agent's teams (a team also listed among the leaders is led: webroleid 2); the teams no longer follow AD.</summary>
        private static void SetTeams(int agentId, string teams, string leaders)
        {
            DB.ExecuteNonQuery("DELETE FROM htblagentteam WHERE agentid = @id", DB.NewDBParameter("@id", agentId));
            DB.ExecuteNonQuery("UPDATE htblagents SET adsync = 0 WHERE agentid = @id", DB.NewDBParameter("@id", agentId));
            var leaderIds = (leaders ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var team in (teams ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Where(t => int.TryParse(t, out _)).Distinct())
                DB.ExecuteNonQuery("INSERT INTO htblagentteam (teamid, agentid, webroleid) SELECT teamid, @agent, @role FROM htblteams WHERE teamid = @team",
                    DB.NewDBParameter("@team", int.Parse(team)), DB.NewDBParameter("@agent", agentId), DB.NewDBParameter("@role", leaderIds.Contains(team) ? 2 : 0));
        }

        /// <summary>A page of the AD users whose name contains the typed text, in one domain, for the picker: {ReturnValues: {Amount,
        /// DisplayNumber, Values: [[ADObjectId, Username, Userdomain, UPN, Displayname]], PageCount}}.</summary>
        private static string ShowAdUsers(HttpRequest request)
        {
            var display = int.TryParse(request["display"], out var d) && d > 0 ? d : 250;
            var page = int.TryParse(request["page"], out var p) && p > 0 ? p : 1;
            IDbDataParameter[] Parameters() => new[] { DB.NewDBParameter("@name", "%" + (request["username"] ?? "") + "%"), DB.NewDBParameter("@domain", request["dom"] ?? "") };
            const string where = " FROM tblADUsers WHERE Userdomain = @domain AND (Username LIKE @name OR Displayname LIKE @name)";
            var amount = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*)" + where, Parameters()));
            var values = DB.ExecuteDataset("SELECT ADObjectId, Username, Userdomain, UPN, Displayname" + where + " ORDER BY Displayname LIMIT " + display + " OFFSET " + (page - 1) * display,
                Parameters()).Rows.Cast<DataRow>().Select(r => r.ItemArray.Select(v => v is string s ? HttpUtility.HtmlEncode(s) : v).ToArray()).ToList();
            return JsonConvert.SerializeObject(new { Error = false, Emsg = "", ReturnValues = new { Amount = amount, DisplayNumber = display, Values = values, PageCount = (amount + display - 1) / display } });
        }
    }
}
