using System;
using System.Collections.Generic;
using System.Linq;
using LS.Enums;

namespace LS.Models.Helpdesk
{
    /// <summary>A notification about a calendar event for the user: a reminder, or a change made by another user.</summary>
    public class EventNotification
    {
        public int ReminderID { get; set; }
        public Event Event { get; set; }
        public List<EventInfoType> ReminderTypes { get; set; } = new List<EventInfoType>();
        /// <summary>The user who made the change; null when unknown.</summary>
        public HelpdeskUser User { get; set; }
        public DateTime ChangeDate { get; set; }
        public string ReminderTypeString { get; private set; } = "";

        /// <summary>How long until the event starts, or how long ago it started.</summary>
        public string DueString
        {
            get
            {
                var span = Event.Start - DateTime.Now;
                var abs = span.Duration();
                var amount = abs.TotalDays >= 1 ? (int)abs.TotalDays + " " + Tr.Do("days") : abs.TotalHours >= 1 ? (int)abs.TotalHours + " " + Tr.Do("hours") : (int)abs.TotalMinutes + " " + Tr.Do("minutes");
                return span.Ticks >= 0 ? Tr.Do("Starts in") + " " + amount : Tr.Do("Started") + " " + amount + " " + Tr.Do("ago");
            }
        }

        /// <summary>Fills ReminderTypeString with the translated kinds of this notification.</summary>
        public void TranslateReminderTypes() => ReminderTypeString = string.Join(", ", ReminderTypes.Select(t => Tr.Do(t.ToString())));
    }
}
