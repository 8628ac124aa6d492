namespace PrineMex.IDL.Warranty;

/// <summary>The schedule of a warranty API key (tsysWarrantyApiKey.ScheduleId → tsysScanSchedule, as the server options page
/// stores it): recurring every Waittime hours, or on the week's days at their times by the IP ranges' rule; a key
/// without a schedule is scanned once a day.</summary>
public class WarrantyApiKeySchedule
{
    private readonly System.TimeSpan?[] days = new System.TimeSpan?[7];
    private bool daily = true;
    private bool recurring;
    private int waittime = 24;

    internal static WarrantyApiKeySchedule From(System.Data.DataRow key)
    {
        var schedule = new WarrantyApiKeySchedule();
        if (key["ScheduleId"] == System.DBNull.Value) return schedule;
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        using var rows = db.ExecuteDataset("SELECT * FROM tsysScanSchedule WHERE ScheduleId = @id", db.NewDBParameter("@id", key["ScheduleId"]));
        if (rows.Rows.Count == 0) return schedule;
        var r = rows.Rows[0];
        schedule.daily = false;
        schedule.recurring = System.Convert.ToBoolean(r["Recurring"]);
        schedule.waittime = System.Convert.ToInt32(r["Waittime"]);
        // Day1 (Monday) .. Day7 (Sunday), as in tsysIPScanRanges
        for (int day = 1; day <= 7; day++)
            schedule.days[day % 7] = System.Convert.ToBoolean(r["Day" + day]) && r["Day" + day + "time"] is System.DateTime time ? time.TimeOfDay : null;
        return schedule;
    }

    public bool IsScheduledNow(System.DateTime lastScan)
    {
        var now = System.DateTime.Now;
        if (daily) return lastScan.Date < now.Date;
        if (recurring) return lastScan.AddHours(waittime) <= now;
        return PrineMex.IBL.Helper.TsysIPScanRangesCachedRow.IsScheduledNow(days[(int)now.DayOfWeek], lastScan, now);
    }
}
