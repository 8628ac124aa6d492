// AssetUptime.aspx (the uptime tab's calendar, week or month view): the asset's power events (tblUptime, as the scanning
// service writes them: EventType 1 power on, 2 power off, 3 start sleep, 4 end sleep, 5 unexpected shutdown) laid over
// the days of the period, one row a day, 1440 / minutes-per-pixel slots a row.
//   uptime[day, slot]  the slot's state: the type of the last event before the slot ends; -1 before the first known
//                      event and after now
//   dateList           each event of the period keyed by its row and slot ("<row><slot>"), in time order; when the period
//                      holds none but earlier events exist, its start (key "00") stands for them
//   minutesOn[day]     minutes the asset was on (power on or end of sleep in force); averageDaysOn[Mon..Sun] their
//                      average per weekday; weekdays / weekdaysontotal the Monday-Friday days and their minutes on
//   daysbefore         events older than the period exist (the page then offers the previous period)
// Week view (action=week): the week of today moved back weeksback weeks, Monday first; month view: month of the year
// moved back year years. lastseen (the asset's last scan) is not needed to lay the events out.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace LS.CF
{
    public static class AssetUptime
    {
        public static void Load(object sender, EventArgs e, ref int[,] uptime, ref int[] minutesOn, ref List<KeyValuePair<string, DateTime>> dateList,
            int minutesPerPixel, string lastseen, ref int[] averageDaysOn, ref int weekdays, ref int weekdaysontotal, ref bool daysbefore)
        {
            var request = HttpContext.Current.Request;
            int.TryParse(request["AssetID"], out var assetId);
            int Int(string name) => int.TryParse(request[name], out var i) ? i : 0;
            DateTime start;
            int days;
            if (request["action"] == "week")
            {
                start = General.StartOfWeek(DateTime.Now, DayOfWeek.Monday).AddDays(-7 * Int("weeksback"));
                days = 7;
            }
            else
            {
                start = new DateTime(DateTime.Now.Year - Int("year"), int.Parse(request["month"]), 1);
                days = DateTime.DaysInMonth(start.Year, start.Month);
            }
            var end = start.AddDays(days);
            minutesPerPixel = Math.Max(1, minutesPerPixel);
            var slots = 1440 / minutesPerPixel;

            var events = DB.ExecuteDataset("SELECT EventTime, EventType FROM tblUptime WHERE AssetId = @asset AND EventTime < @end ORDER BY EventTime, UptimeID",
                DB.NewDBParameter("@asset", assetId), DB.NewDBParameter("@end", end)).Rows.Cast<DataRow>()
                .Select(r => new { Time = Convert.ToDateTime(r["EventTime"]), Type = Convert.ToInt32(r["EventType"]) }).ToList();
            daysbefore = events.Any(ev => ev.Time < start);

            uptime = new int[days, slots];
            minutesOn = new int[days];
            dateList = new List<KeyValuePair<string, DateTime>>();
            var perWeekday = new int[7];
            var weekdayCount = new int[7];
            weekdays = 0;
            weekdaysontotal = 0;
            var next = 0;
            var state = -1;
            for (var x = 0; x < days; x++)
            {
                for (var y = 0; y < slots; y++)
                {
                    var slotStart = start.AddDays(x).AddMinutes(y * minutesPerPixel);
                    var slotEnd = slotStart.AddMinutes(minutesPerPixel);
                    while (next < events.Count && events[next].Time < slotEnd)
                    {
                        if (events[next].Time >= start) dateList.Add(new KeyValuePair<string, DateTime>(x + y.ToString(), events[next].Time));
                        state = events[next].Type;
                        next++;
                    }
                    uptime[x, y] = slotStart > DateTime.Now ? -1 : state;
                    if (uptime[x, y] == 1 || uptime[x, y] == 4) minutesOn[x] += minutesPerPixel;
                }
                var day = (int)start.AddDays(x).DayOfWeek;
                var monFirst = (day + 6) % 7;
                perWeekday[monFirst] += minutesOn[x];
                weekdayCount[monFirst]++;
                if (monFirst < 5) { weekdays++; weekdaysontotal += minutesOn[x]; }
            }
            if (dateList.Count == 0 && daysbefore) dateList.Add(new KeyValuePair<string, DateTime>("00", start));
            averageDaysOn = Enumerable.Range(0, 7).Select(d => weekdayCount[d] == 0 ? 0 : perWeekday[d] / weekdayCount[d]).ToArray();
        }
    }
}
