// The calendar's actions that answer with JSON or change the user's calendar settings (Calendar/CalendarActions.aspx):
// schedule (the events of a period for FullCalendar), saveview, and the agent, team and event type filters; an event dragged
// (eventdrop), resized (eventresize), copied by a ctrl-drag (dragcopy), deleted (deleteevent) or taken over by a leader of its
// creator's team (makemecreator). The other actions render their dialogs from the page.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using LS.Controllers.Helpdesk;
using Newtonsoft.Json;

namespace LS.WS
{
    public static class CalendarActions
    {
        private static readonly Dictionary<string, int> Views = new Dictionary<string, int> { ["agendaDay"] = 1, ["agendaWeek"] = 2, ["month"] = 3, ["list"] = 4 };

        public static void Load(object sender, EventArgs e)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            var user = User.Current();
            List<int> Ids() => (request["ids"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
            switch (request["action"])
            {
                case "schedule":
                    var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                    var from = epoch.AddMilliseconds(double.Parse(request.Form["start"])).ToLocalTime();
                    var to = epoch.AddMilliseconds(double.Parse(request.Form["end"])).ToLocalTime();
                    var types = EventTypeController.GetClonedCachedEventTypes();
                    var search = request["search"] ?? "";
                    var settings = user.CalendarSettings;
                    var events = EventController.GetEvents(from, to)
                        .Where(ev => !settings.DisabledEventTypes.Contains(ev.EventTypeID))
                        .Where(ev => settings.FilteredAgents.Count == 0 || settings.FilteredAgents.Contains(ev.AgentID))
                        .Where(ev => search == "" || ev.Title.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0)
                        .Select(ev => new Dictionary<string, object>
                        {
                            ["id"] = ev.EventID, ["title"] = ev.Title, ["allDay"] = ev.IsAllDay,
                            ["start"] = ev.Start.ToString("yyyy-MM-ddTHH:mm:ss"), ["end"] = ev.End.ToString("yyyy-MM-ddTHH:mm:ss"),
                            ["color"] = types.TryGetValue(ev.EventTypeID, out var t) ? t.Color : "", ["ticketid"] = ev.TicketID, ["editable"] = EventController.IsEventEditable(ev),
                        });
                    context.Response.ContentType = "text/plain";
                    context.Response.Write(JsonConvert.SerializeObject(events));
                    context.Response.End();
                    return;
                case "saveview":
                    if (Views.TryGetValue(request["view"] ?? "", out var view)) user.CalendarView = view;
                    break;
                case "changeAgentFilter": user.CalendarSettings.FilteredAgents = Ids(); break;
                case "changeTeamFilter": user.CalendarSettings.FilteredTeams = Ids(); break;
                case "changeEventTypeFilter": user.CalendarSettings.DisabledEventTypes = Ids(); break;
                case "eventdrop":
                case "eventresize":
                case "dragcopy":
                case "deleteevent":
                case "makemecreator":
                    var answer = ChangeEvent(request["action"], int.TryParse(request["id"] ?? request["eventid"], out var eventId) ? eventId : 0, request.Form);
                    if (answer.Item1) context.Response.StatusCode = 400;
                    context.Response.ContentType = "text/plain";
                    context.Response.Write(answer.Item2);
                    break;
                default: return;
            }
            context.Response.End();
        }

        /// <summary>The calendar's changes of an event (htblschedule), by the agents who may change it (as the calendar marks it editable;
        /// makemecreator: a leader of the creator's team with EditCalendarEvent, as its dialog offers it). eventdrop moves start and end by
        /// days and minutes, eventresize moves the end, dragcopy adds a copy moved so (its agents and teams too), each with allday, and answers
        /// "0" when the event (the copy) is over, else "1", as the page greys an event; deleteevent marks it deleted. An error is the answer's
        /// text with status 400, which the page shows.</summary>
        public static Tuple<bool, string> ChangeEvent(string action, int eventId, System.Collections.Specialized.NameValueCollection form)
        {
            var user = User.Current();
            var ev = EventController.GetCachedEvent(eventId);
            if (ev == null || ev.Deleted) return Tuple.Create(true, Tr.Do("This event does not exist"));
            if (action == "makemecreator" ? !user.IsInRole(Enums.Permission.EditCalendarEvent) || !EventController.IsTeamleadOfCreator(eventId) : !EventController.IsEventEditable(ev))
                return Tuple.Create(true, Tr.Do("You do not have the permission to change this event"));
            if (action == "deleteevent" || action == "makemecreator")
            {
                DB.ExecuteNonQuery("UPDATE htblschedule SET " + (action == "deleteevent" ? "deleted = 1" : "createdby = @agent") + ", alteredby = @agent WHERE scheduleid = @id",
                    DB.NewDBParameter("@agent", user.AgentId), DB.NewDBParameter("@id", eventId));
                return Tuple.Create(false, "");
            }
            var shift = TimeSpan.FromDays(int.TryParse(form["days"], out var days) ? days : 0) + TimeSpan.FromMinutes(int.TryParse(form["minutes"], out var minutes) ? minutes : 0);
            var start = action == "eventresize" ? ev.Start : ev.Start + shift;
            var end = ev.End + shift;
            var allday = form["allday"] == "1";
            if (action == "dragcopy")
            {
                DB.ExecuteNonQuery("INSERT INTO htblschedule (title, description, date, enddate, typeid, allday, createdby, alteredby, status, ticketid, reminder, public) " +
                                   "SELECT title, description, @start, @end, typeid, @allday, @agent, @agent, status, ticketid, reminder, public FROM htblschedule WHERE scheduleid = @id",
                    DB.NewDBParameter("@start", start), DB.NewDBParameter("@end", end), DB.NewDBParameter("@allday", allday), DB.NewDBParameter("@agent", user.AgentId), DB.NewDBParameter("@id", eventId));
                var copy = DB.ExecuteScalar("SELECT MAX(scheduleid) FROM htblschedule");
                DB.ExecuteNonQuery("INSERT INTO htblscheduleagents (ScheduleID, AgentID, editAllowed) SELECT @copy, AgentID, editAllowed FROM htblscheduleagents WHERE ScheduleID = @id",
                    DB.NewDBParameter("@copy", copy), DB.NewDBParameter("@id", eventId));
                DB.ExecuteNonQuery("INSERT INTO htblscheduleteams (ScheduleID, TeamID, editAllowed) SELECT @copy, TeamID, editAllowed FROM htblscheduleteams WHERE ScheduleID = @id",
                    DB.NewDBParameter("@copy", copy), DB.NewDBParameter("@id", eventId));
            }
            else
                DB.ExecuteNonQuery("UPDATE htblschedule SET date = @start, enddate = @end, allday = @allday, alteredby = @agent WHERE scheduleid = @id",
                    DB.NewDBParameter("@start", start), DB.NewDBParameter("@end", end), DB.NewDBParameter("@allday", allday), DB.NewDBParameter("@agent", user.AgentId), DB.NewDBParameter("@id", eventId));
            return Tuple.Create(false, end < DB.GetDBDate() ? "0" : "1");
        }
    }
}
