// Scan schedules (tsysScanSchedule): a warranty key's schedule (tsysWarrantyApiKey.ScheduleId) is read and stored here.
using System;
using System.Data;
using System.Linq;
using LS.Models;

namespace LS.Controllers
{
    public static class ScanScheduleController
    {
        public static ScanSchedule GetScanSchedule(int scheduleId)
        {
            var row = DB.ExecuteDataset("SELECT * FROM tsysScanSchedule WHERE ScheduleId = @id", DB.NewDBParameter("@id", scheduleId)).Rows.Cast<DataRow>().FirstOrDefault();
            if (row == null) return null;
            DateTime Time(int day) => row["Day" + day + "time"] is DBNull ? DateTime.Today : DateTime.Today.Add(((DateTime)row["Day" + day + "time"]).TimeOfDay);
            bool On(int day) => Convert.ToBoolean(row["Day" + day]);
            return new ScanSchedule
            {
                ScheduleId = scheduleId, Recurring = Convert.ToBoolean(row["Recurring"]), Waittime = Convert.ToInt32(row["Waittime"]),
                Day1 = On(1), Day2 = On(2), Day3 = On(3), Day4 = On(4), Day5 = On(5), Day6 = On(6), Day7 = On(7),
                Day1Time = Time(1), Day2Time = Time(2), Day3Time = Time(3), Day4Time = Time(4), Day5Time = Time(5), Day6Time = Time(6), Day7Time = Time(7),
            };
        }

        /// <summary>Stores the schedule (a new row when it has no id yet) and returns its id.</summary>
        public static int SaveScanSchedule(ScanSchedule schedule)
        {
            var days = new[] { (schedule.Day1, schedule.Day1Time), (schedule.Day2, schedule.Day2Time), (schedule.Day3, schedule.Day3Time), (schedule.Day4, schedule.Day4Time),
                               (schedule.Day5, schedule.Day5Time), (schedule.Day6, schedule.Day6Time), (schedule.Day7, schedule.Day7Time) };
            var parameters = days.SelectMany((d, i) => new[] { DB.NewDBParameter("@d" + (i + 1), d.Item1), DB.NewDBParameter("@t" + (i + 1), d.Item2) })
                .Concat(new[] { DB.NewDBParameter("@recurring", schedule.Recurring), DB.NewDBParameter("@waittime", schedule.Waittime) }).ToList();
            var columns = string.Join(", ", Enumerable.Range(1, 7).Select(i => $"Day{i} = @d{i}, Day{i}time = @t{i}"));
            if (schedule.ScheduleId == null)
            {
                schedule.ScheduleId = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO tsysScanSchedule SET Recurring = @recurring, Waittime = @waittime, " + columns +
                                                                       "; SELECT LAST_INSERT_ID()", parameters.ToArray()));
            }
            else
            {
                parameters.Add(DB.NewDBParameter("@id", schedule.ScheduleId.Value));
                DB.ExecuteNonQuery("UPDATE tsysScanSchedule SET Recurring = @recurring, Waittime = @waittime, " + columns + " WHERE ScheduleId = @id", parameters.ToArray());
            }
            return schedule.ScheduleId.Value;
        }
    }
}
