namespace LS.Enums
{
    /// <summary>What a calendar event notification tells: a reminder, the event's start or finish, or a change to it.</summary>
    public enum EventInfoType { Reminder = 0, EventStart = 1, Afterstart = 2, Finish = 3, Replaced = 4, Deleted = 5 }
}
