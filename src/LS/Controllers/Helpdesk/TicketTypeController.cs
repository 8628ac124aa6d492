// Ticket types (htbltickettypes) as the pages list them: type id → type.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    public static class TicketTypeController
    {
        public static Dictionary<int, TicketType> GetClonedCachedTicketTypes() =>
            DB.ExecuteDataset("SELECT tickettypeid, typename, icon FROM htbltickettypes ORDER BY typename").Rows.Cast<DataRow>()
                .ToDictionary(r => Convert.ToInt32(r["tickettypeid"]), r => new TicketType { TicketTypeID = Convert.ToInt32(r["tickettypeid"]), Name = r["typename"].ToString(), Icon = r["icon"].ToString() });

        public static TicketType GetCachedTicketType(int id) => GetClonedCachedTicketTypes().TryGetValue(id, out var t) ? t : null;

        /// <summary>The type with its texts HTML-encoded, for a page script to show.</summary>
        public static TicketType EncodeTicketType(TicketType type)
        {
            type.Name = HttpUtility.HtmlEncode(type.Name);
            return type;
        }
    }
}
