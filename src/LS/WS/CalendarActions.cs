// The calendar's actions that answer with JSON or change the user's calendar settings (Calendar/CalendarActions.aspx):
// schedule (the events of a period for FullCalendar), saveview, and the agent, team and event type filters. The other
// actions render their dialogs from the page.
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
                default: return;
            }
            context.Response.End();
        }
    }
}
