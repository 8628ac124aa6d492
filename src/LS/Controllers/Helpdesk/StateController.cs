// Ticket states (htblticketstates) as the pages list them: state id → state.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    public static class StateController
    {
        public static Dictionary<int, State> GetClonedCachedStates() => GetCachedStates();

        public static State GetCachedState(int id) => GetCachedStates().TryGetValue(id, out var s) ? s : null;

        public static Dictionary<int, State> GetCachedStates() =>
            DB.ExecuteDataset("SELECT ticketstateid, statename, color, isdefault FROM htblticketstates ORDER BY ticketstateid").Rows.Cast<DataRow>()
                .ToDictionary(r => Convert.ToInt32(r["ticketstateid"]), r => new State { StateID = Convert.ToInt32(r["ticketstateid"]), Name = r["statename"].ToString(), Color = r["color"].ToString(), IsDefault = Convert.ToBoolean(r["isdefault"]) });
    }
}
