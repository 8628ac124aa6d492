// Ticket priorities (htblpriorities); a ticket without one gets an unnamed priority.
using System;
using System.Data;

namespace LS.Controllers.Helpdesk
{
    public static class PriorityController
    {
        /// <summary>All priorities: priority id → priority.</summary>
        public static System.Collections.Generic.Dictionary<int, Models.Helpdesk.Priority> GetClonedCachedPriorities()
        {
            var all = new System.Collections.Generic.Dictionary<int, Models.Helpdesk.Priority>();
            foreach (DataRow r in DB.ExecuteDataset("SELECT priorityid, priorityname, color FROM htblpriorities ORDER BY priorityid").Rows)
                all[Convert.ToInt32(r["priorityid"])] = new Models.Helpdesk.Priority { PriorityID = Convert.ToInt32(r["priorityid"]), Name = r["priorityname"].ToString(), Color = r["color"].ToString() };
            return all;
        }

        public static Models.Helpdesk.Priority GetCachedPriority(int id)
        {
            var rows = DB.ExecuteDataset("SELECT priorityname, color FROM htblpriorities WHERE priorityid = @id", DB.NewDBParameter("@id", id)).Rows;
            return new Models.Helpdesk.Priority { PriorityID = id, Name = rows.Count > 0 ? rows[0]["priorityname"].ToString() : "", Color = rows.Count > 0 ? rows[0]["color"].ToString() : "" };
        }
    }
}
