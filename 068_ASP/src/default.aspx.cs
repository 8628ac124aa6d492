/*
 * Prepares the calendar page's data: field initialisers load the active event types, and Page_Load
 * reads the eid, reid, view and day/month/year request values. Events and reminders are loaded
 * through a DataConn for the user's database, falling back to the default connection; a failed
 * load transfers to the plain calendar page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LS;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.Models.Api.Types;
using LS.Models.Api.Ticket;
using LS.Models.Api.Ticket.FieldChange;
using LS.Repositories;

public partial class calendar_calendar : System.Web.UI.Page
{
    /// <summary>
    /// Each event type is cloned into a dictionary keyed like the repository's, so this page holds
    /// its own objects.
    /// </summary>
    public Dictionary<int, EventType> eventtypes = EventTypeRepository.GetActiveEventTypes().ToDictionary(x => x.Key, y => y.Value.Clone());
    /// <summary>
    /// Empty string when the view parameter is absent; the script checks that emptiness.
    /// </summary>
    public string SelectedView; 

    protected void Page_Load(object sender, EventArgs e)
    {
        DateTime currentDate;
        CurrentCalendarEvent currentEvent;
        deletedEvent = false;
        var eventId = Request.GetIntFromRequest("eid");
        var conn = new DataConn(LsSqlUtility.SQLConnAppName(Request.Url.AbsoluteUri, "default.aspx", Request), LS.User.Current().CurrentDBName ?? ConnectionManager.DefaultConnectionName);
        if (eventId.HasValue)
        {
            try
            {
                currentEvent = LS.Data.Calendar.GetCalendarEvent(conn, eventId.Value);
            }
            catch (Exception)
            {
                // Any exception while loading the event counts as a deleted event before the
                // transfer.
                deletedEvent = true;
                eventId = null;
                currentEvent = null;
                Server.Transfer($"{General.PathPrefix()}Calendar/Default.aspx");
            }   
        }
        else
        {
            eventId = null;
            currentEvent = null;
        }

        SelectedView = Request.GetStringFromRequest("view") ?? "";

        var reminderId = Request.GetIntFromRequest("reid");

        if (reminderId.HasValue)
        {
            try
            {
                currentReminder = LS.Data.CalendarEventReminder.GetCalendarEventReminder(conn, reminderId.Value);
            }
            catch
            {
                currentReminder = null;
                Server.Transfer($"{General.PathPrefix()}Calendar/Default.aspx");
            }
        }
        else
        {
            currentReminder = null;
        }


        if (eventId != null)
        {
            currentDate = currentEvent.Start.Date;
        }
        else if (reminderId != null)
        {
            currentDate = currentReminder.Event.Start.Date;
        }
        else
        {
            int month;
            var monthResult = Int32.TryParse(Request["month"], out month);
            int day;
            var dayResult = Int32.TryParse(Request["day"], out day);
            int year;
            var yearResult = Int32.TryParse(Request["year"], out year);

            // Only when all three parse does it build a date; otherwise now. Parsed but impossible
            // values, such as month 13, make the DateTime constructor throw.
            currentDate = monthResult && dayResult && yearResult ? new DateTime(year, month, day) : DateTime.Now;
        }
    }
}
