namespace LS.Enums
{
    /// <summary>Date/time formats a user's date format is shown in (User.GetJMoment).</summary>
    public enum DateTimeFormats { Date, DateTime, DateAndTime = DateTime, DateTimeHoursMinutes, Time }
}
