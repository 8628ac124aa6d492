// The helpdesk user configuration (configuration/HelpdeskUsers): its start page (teams with their ticket types, roles,
// the old 5.x web roles) and the user list it loads page by page (CurrentUsers.aspx?page=&sort=&order=&name=&email=
// &username=&role=&team=&active=&function=), 100 users a page.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using LS.Controllers;
using LS.DAL;
using LS.Models;

namespace LS.WS
{
    public static class HelpdeskUsers
    {
        public const int PageSize = 100;

        public static void Load(ref DataTable DsTeams, ref Dictionary<int, WebRole> DsRoles, ref DataTable OldWebroles, ref bool hasdemotickets, ref bool HasCloudConfiguration)
        {
            // one row per team and ticket type, rows of a team together (the page joins the type names)
            DsTeams = DB.ExecuteDataset(@"SELECT t.teamid, t.teamname, t.color, IFNULL(tt.typename, '') AS typename FROM htblteams t
                LEFT JOIN htbltickettypeteams ttt ON ttt.teamid = t.teamid LEFT JOIN htbltickettypes tt ON tt.tickettypeid = ttt.tickettypeid
                ORDER BY t.teamname, t.teamid, tt.typename");
            DsRoles = WebroleController.GetCachedWebRoles();
            OldWebroles = DB.ExecuteDataset("SELECT AuthID, AuthMembers, AuthDescription FROM tsysWebRoles");
            hasdemotickets = false; // the installation holds no demo data (as the helpdesk master)
            HasCloudConfiguration = new CloudConfigurationController(new CloudConfigurationRepository()).GetConfiguration("", true) != null;
        }

        public static void Users(ref DataTable DsUsers, ref DataTable DsTeams, ref int count, ref Dictionary<int, WebRole> DsRoles, ref int agentlicenses,
            ref int agentlicensesused, ref bool agenttrial, ref DataTable DsAllTeams, ref string awaitingapproval)
        {
            var request = HttpContext.Current.Request;
            var where = new StringBuilder(" WHERE 1 = 1");
            var parameters = new List<System.Data.IDbDataParameter>();
            void Like(string key, string column)
            {
                if (string.IsNullOrEmpty(request[key])) return;
                where.Append(" AND ").Append(column).Append(" LIKE @").Append(key);
                parameters.Add(DB.NewDBParameter("@" + key, "%" + request[key] + "%"));
            }
            Like("name", "IFNULL(u.name, '')");
            Like("email", "IFNULL(u.email, '')");
            Like("username", "CONCAT(u.userdomain, '\\\\', u.username)");
            if (int.TryParse(request["role"], out var role) && role > 0) { where.Append(" AND u.roleid = @role"); parameters.Add(DB.NewDBParameter("@role", role)); }
            if (int.TryParse(request["team"], out var team) && team > 0) { where.Append(" AND EXISTS (SELECT 1 FROM htblagentteam x WHERE x.agentid = u.userid AND x.teamid = @team)"); parameters.Add(DB.NewDBParameter("@team", team)); }
            if (request["active"] == "1" || request["active"] == "0") { where.Append(" AND a.userid IS NOT NULL AND a.active = @active"); parameters.Add(DB.NewDBParameter("@active", request["active"] == "1")); }
            switch (request["function"])
            {
                case "2": where.Append(" AND a.userid IS NOT NULL"); break;
                case "3": where.Append(" AND a.userid IS NULL AND u.roleid IS NOT NULL"); break;
                case "4": where.Append(" AND a.userid IS NULL AND u.roleid IS NULL"); break;
            }
            string sortColumn;
            switch (request["sort"])
            {
                case "2": sortColumn = "u.name"; break;
                case "3": sortColumn = "u.email"; break;
                case "4": sortColumn = "u.userdomain, u.username"; break;
                case "7": sortColumn = "a.active"; break;
                case "8": sortColumn = "(a.userid IS NULL), (u.roleid IS NULL)"; break;
                default: sortColumn = "u.userid"; break;
            }
            var order = request["order"] == "desc" ? " DESC" : " ASC";
            sortColumn = string.Join(", ", sortColumn.Split(',').Select(c => c.Trim() + order));
            int.TryParse(request["page"], out var page);
            const string from = " FROM htblusers u LEFT JOIN htblagents a ON a.userid = u.userid";

            count = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*)" + from + where, parameters.ToArray()));
            DsUsers = DB.ExecuteDataset(@"SELECT u.userid, u.username, u.userdomain, u.name, IFNULL(u.email, '') AS emails, IFNULL(u.requestedemail, '') AS requestedemail,
                u.roleid, a.active, a.userid AS agentid,
                CASE WHEN EXISTS (SELECT 1 FROM tblADusers ad WHERE ad.Username = u.username AND ad.Userdomain = u.userdomain) THEN 1 ELSE 0 END AS aduser,
                IFNULL((SELECT GROUP_CONCAT(t.teamname ORDER BY t.teamname SEPARATOR ', ') FROM htblagentteam x JOIN htblteams t ON t.teamid = x.teamid WHERE x.agentid = u.userid), '') AS teams"
                + from + where + " ORDER BY " + sortColumn + " LIMIT " + PageSize + " OFFSET " + Math.Max(0, page) * PageSize, parameters.ToArray());
            DsAllTeams = DB.ExecuteDataset("SELECT teamid, teamname, color FROM htblteams ORDER BY teamname");
            DsTeams = DsAllTeams;
            DsRoles = WebroleController.GetCachedWebRoles();
            agentlicenses = 0; // agent seats come with a valid licence, which cannot be had here (License)
            agenttrial = false;
            agentlicensesused = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM htblagents WHERE active = 1"));
            var waiting = DB.ExecuteDataset("SELECT userid, name, requestedemail FROM htblusers WHERE IFNULL(email, '') = '' AND IFNULL(requestedemail, '') <> '' ORDER BY name");
            awaitingapproval = string.Concat(waiting.Rows.Cast<DataRow>().Select(r =>
                "<div class=\"awaitingapproval\" data-id=\"" + r["userid"] + "\">" + HttpUtility.HtmlEncode(r["name"]) + " &lt;" + HttpUtility.HtmlEncode(r["requestedemail"]) + "&gt;</div>"));
        }
    }
}
