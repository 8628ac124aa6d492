using System;
using System.Collections.Generic;
using System.Web;

namespace LS.Models
{
    /// <summary>A scan schedule (tsysScanSchedule), as the server options page edits one beside a warranty key: recurring every
    /// <see cref="Waittime"/> hours, or on the weekdays Day1 (Monday) .. Day7 (Sunday) at the time of day of each.</summary>
    public class ScanSchedule
    {
        public int? ScheduleId { get; set; }
        public bool Recurring { get; set; }
        public int Waittime { get; set; }
        public bool Day1 { get; set; }
        public bool Day2 { get; set; }
        public bool Day3 { get; set; }
        public bool Day4 { get; set; }
        public bool Day5 { get; set; }
        public bool Day6 { get; set; }
        public bool Day7 { get; set; }
        public DateTime Day1Time { get; set; }
        public DateTime Day2Time { get; set; }
        public DateTime Day3Time { get; set; }
        public DateTime Day4Time { get; set; }
        public DateTime Day5Time { get; set; }
        public DateTime Day6Time { get; set; }
        public DateTime Day7Time { get; set; }

        /// <summary>The schedule as the key list's Schedule cell shows it: "Every N hours", or one line per day chosen with its time.</summary>
        public string GetHtml()
        {
            if (Recurring) return HttpUtility.HtmlEncode("Every " + Waittime + " hours");
            var days = new[] { (Day1, Day1Time, "Monday"), (Day2, Day2Time, "Tuesday"), (Day3, Day3Time, "Wednesday"), (Day4, Day4Time, "Thursday"),
                               (Day5, Day5Time, "Friday"), (Day6, Day6Time, "Saturday"), (Day7, Day7Time, "Sunday") };
            var lines = new List<string>();
            foreach (var (on, time, name) in days)
                if (on) lines.Add(HttpUtility.HtmlEncode(name + " " + time.ToString("HH:mm")));
            return string.Join("<br />", lines);
        }
    }
}
