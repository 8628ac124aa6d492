namespace LS.Models.Helpdesk
{
    /// <summary>A calendar event.</summary>
    public class Event
    {
        public int EventID { get; set; }
        public string Title { get; set; } = "";
        public System.DateTime Start { get; set; }
        public System.DateTime End { get; set; }
        public bool Deleted { get; set; }
        /// <summary>The agent who made the event; null when unknown.</summary>
        public Agent Creator { get; set; }
        public int EventTypeID { get; set; }
        public int AgentID { get; set; }
        /// <summary>The ticket the event is planned for (0: none).</summary>
        public int TicketID { get; set; }
        /// <summary>The event's description.</summary>
        public string Summary { get; set; } = "";
        public bool IsAllDay { get; set; }
        /// <summary>Repeat interval in days; 0 for a one-off event.</summary>
        public int RepeatDays { get; set; }
        public bool IsRepeating => RepeatDays > 0;

        public string GetRepeatSummary() =>
            !IsRepeating ? "" : RepeatDays == 1 ? Tr.Do("every day") : RepeatDays % 7 == 0 ? Tr.Do("every") + " " + RepeatDays / 7 + " " + Tr.Do("weeks") : Tr.Do("every") + " " + RepeatDays + " " + Tr.Do("days");

        // the website cache page (configuration/Cache) lists these columns; ToString gives one "name: value" line each
        public static string[] GetToStringPropertyNames() => new[] { "ID", "Title", "Start", "End", "All day", "Ticket", "Deleted" };
        public string[] GetToStringPropertyValues() => new[] { EventID.ToString(), Title, Start.ToString("yyyy-MM-dd HH:mm"), End.ToString("yyyy-MM-dd HH:mm"), IsAllDay.ToString(), TicketID.ToString(), Deleted.ToString() };
        public override string ToString() => CachedText.Lines(GetToStringPropertyNames(), GetToStringPropertyValues());
    }
}
