// Calendar events (htblschedule) of the helpdesk; an event's creator is an agent (htblagents.agentid).
using System;
using LS.Enums;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    public static class EventController
    {
        private const string Select = "SELECT scheduleid, title, description, date, enddate, IFNULL(typeid, 0) AS typeid, IFNULL(createdby, 0) AS createdby," +
                                      " IFNULL(ticketid, 0) AS ticketid, allday, deleted FROM htblschedule";

        public static Event FromRow(System.Data.DataRow r)
        {
            var creator = Convert.ToInt32(r["createdby"]);
            return new Event
            {
                EventID = Convert.ToInt32(r["scheduleid"]), Title = r["title"].ToString(), Summary = r["description"].ToString(), Start = (DateTime)r["date"], End = (DateTime)r["enddate"],
                EventTypeID = Convert.ToInt32(r["typeid"]), AgentID = creator, TicketID = Convert.ToInt32(r["ticketid"]), IsAllDay = Convert.ToBoolean(r["allday"]),
                Deleted = Convert.ToBoolean(r["deleted"]), Creator = creator == 0 ? null : AgentController.GetCachedAgent(creator),
            };
        }

        /// <summary>The event with this id (deleted ones too); null when there is none.</summary>
        public static Event GetCachedEvent(int eventId)
        {
            var rows = DB.ExecuteDataset(Select + " WHERE scheduleid = @id", DB.NewDBParameter("@id", eventId)).Rows;
            return rows.Count == 0 ? null : FromRow(rows[0]);
        }

        /// <summary>All events (deleted ones too), event id → event.</summary>
        public static System.Collections.Generic.Dictionary<int, Event> GetClonedCachedEvents() =>
            System.Linq.Enumerable.ToDictionary(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<System.Data.DataRow>(DB.ExecuteDataset(Select + " ORDER BY scheduleid").Rows), FromRow), e => e.EventID);

        /// <summary>The events (not deleted) that overlap the period.</summary>
        public static System.Collections.Generic.List<Event> GetEvents(DateTime from, DateTime to) =>
            System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<System.Data.DataRow>(
                DB.ExecuteDataset(Select + " WHERE deleted = 0 AND date < @to AND enddate > @from ORDER BY date", DB.NewDBParameter("@from", from), DB.NewDBParameter("@to", to)).Rows), FromRow));

        /// <summary>The current user leads a team of the event's creator.</summary>
        public static bool IsTeamleadOfCreator(int eventId) =>
            Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM htblschedule JOIN htblagentteam creator ON creator.agentid = htblschedule.createdby" +
                                             " JOIN htblteams ON htblteams.teamid = creator.teamid WHERE htblschedule.scheduleid = @id AND htblteams.leaderid = @agentid",
                DB.NewDBParameter("@id", eventId), DB.NewDBParameter("@agentid", User.Current().AgentId))) > 0;

        /// <summary>The current user may change the event: an agent allowed to manage the calendar.</summary>
        public static bool IsEventEditable(Event evt)
        {
            var user = User.Current();
            return evt != null && user.IsAgent() && user.IsInRole(Permission.ManageCalendar);
        }
    }
}
