using System;

namespace LS.Models.ChromeOs
{
    /// <summary>How long a Chrome OS device was in use on a day, as the Google Admin scan reported it (tblChromeOsActiveTimeRanges).</summary>
    public class ChromeOsActiveTimeRange
    {
        public DateTime Date { get; set; }
        /// <summary>In milliseconds, as Google reports it.</summary>
        public long ActiveTime { get; set; }
    }
}
