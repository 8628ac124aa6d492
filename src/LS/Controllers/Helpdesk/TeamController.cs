// Agent teams (htblteams): team id → team.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    public static class TeamController
    {
        public static Dictionary<int, Team> GetClonedCachedTeams() =>
            DB.ExecuteDataset("SELECT teamid, teamname, color FROM htblteams ORDER BY teamname").Rows.Cast<DataRow>()
                .ToDictionary(r => Convert.ToInt32(r["teamid"]), r => new Team { TeamID = Convert.ToInt32(r["teamid"]), Name = r["teamname"].ToString(), Color = r["color"].ToString() });

        // WR-8: the ticket content page's name for the same list
        public static Dictionary<int, Team> GetCachedTeams() => GetClonedCachedTeams();
    }
}
