namespace LS.WS
{
    public static partial class HelpdeskActions
    {
        /// <summary>The condition that limits a ticket query to the tickets an agent may see for <paramref name="process"/>
        /// (AgentProcesses): tickets of the agent's teams (htblagentteam, needs htblticketteam joined), assigned to the
        /// agent (@agentid), raised by the user (@userid) or subscribed to by the agent. [0] is the SQL ("AND (...)"),
        /// [1] the list of its parameters, to which the caller adds @agentid and @userid.</summary>
        public static object[] GetTeamLimitation(ref int process, string ticketTable = null)
        {
            var t = ticketTable ?? "htblticket";
            var sql = " AND (htblticketteam.teamid IN (SELECT teamid FROM htblagentteam WHERE agentid = @agentid) OR " + t + ".agentid = @agentid OR " +
                      t + ".fromuserid = @userid OR " + t + ".ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @agentid))";
            return new object[] { sql, new System.Collections.Generic.List<System.Data.IDbDataParameter>() };
        }

        /// <summary>Query string part that changes when the user's picture (Thumbnail.aspx) changes: the picture's
        /// change time from htblusers, so browsers fetch a new picture only after a change. The pages write it straight after
        /// their last parameter (`...&size=26` + this), so it brings its own separator.</summary>
        public static string GetUserImageVersion(string userId, string userDomain, string userName)
        {
            var changed = DB.ExecuteScalar("SELECT picturechanged FROM htblusers WHERE userdomain = @domain AND username = @name",
                DB.NewDBParameter("@domain", userDomain), DB.NewDBParameter("@name", userName));
            return "&v=" + (changed is System.DateTime d ? d.Ticks.ToString() : "0");
        }
    }
}
