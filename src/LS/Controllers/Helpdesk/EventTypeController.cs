// Calendar event types (htbleventtypes): type id → type.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    public static class EventTypeController
    {
        public static Dictionary<int, EventType> GetClonedCachedEventTypes() =>
            DB.ExecuteDataset("SELECT eventtypeid, name, color FROM htbleventtypes ORDER BY name").Rows.Cast<DataRow>()
                .ToDictionary(r => Convert.ToInt32(r["eventtypeid"]), r => new EventType { EventTypeID = Convert.ToInt32(r["eventtypeid"]), Name = r["name"].ToString(), Color = r["color"].ToString() });
    }
}
