// Helpdesk agents (htblagents, their user in htblusers, their teams in htblagentteam): agent id → agent.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    public static class AgentController
    {
        public static Dictionary<int, Agent> GetClonedCachedAgents()
        {
            var agents = new Dictionary<int, Agent>();
            foreach (DataRow r in DB.ExecuteDataset("SELECT htblagents.userid, htblagents.active, htblusers.name, htblusers.username, htblusers.userdomain FROM htblagents" +
                                                    " JOIN htblusers ON htblusers.userid = htblagents.userid ORDER BY htblusers.name").Rows)
            {
                var id = Convert.ToInt32(r["userid"]);
                agents[id] = new Agent { AgentID = id, Active = Convert.ToBoolean(r["active"]),
                    Client = new Client { ClientID = id, Name = r["name"] as string ?? r["username"].ToString(), Username = r["username"].ToString(), Userdomain = r["userdomain"].ToString() } };
            }
            var teams = TeamController.GetClonedCachedTeams();
            foreach (DataRow r in DB.ExecuteDataset("SELECT agentid, teamid FROM htblagentteam").Rows)
                if (agents.TryGetValue(Convert.ToInt32(r["agentid"]), out var a) && teams.TryGetValue(Convert.ToInt32(r["teamid"]), out var t)) a.Teams[t.TeamID] = t;
            return agents;
        }

        public static Agent GetCachedAgent(int agentId) => GetClonedCachedAgents().TryGetValue(agentId, out var a) ? a : null;
    }
}
