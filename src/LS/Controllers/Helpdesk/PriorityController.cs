// Ticket priorities (htblpriorities); a ticket without one gets an unnamed priority.
using System;
using System.Data;

namespace LS.Controllers.Helpdesk
{
    public static class PriorityController
    {
        public static Models.Helpdesk.Priority GetCachedPriority(int id)
        {
            var rows = DB.ExecuteDataset("SELECT priorityname, color FROM htblpriorities WHERE priorityid = @id", DB.NewDBParameter("@id", id)).Rows;
            return new Models.Helpdesk.Priority { PriorityID = id, Name = rows.Count > 0 ? rows[0]["priorityname"].ToString() : "", Color = rows.Count > 0 ? rows[0]["color"].ToString() : "" };
        }
    }
}
