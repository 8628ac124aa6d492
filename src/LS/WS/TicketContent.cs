using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;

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

        /// <summary>The file name of an icon path as stored (a name, or a path under helpdesk/icons).</summary>
        public static string getFileName(string icon) => Path.GetFileName((icon ?? "").Replace('\\', '/'));
    }
}
