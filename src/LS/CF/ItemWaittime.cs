using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LS.CF
{
    /// <summary>The scanned item interval page (Scanning/Itemwaittime/): the scan items of TsysWaittime, how often the scanning
    /// service rescans each (Waitdays), whether it scans it (Mode: <see cref="Enums.ScanItemMode"/>) and tracks its changes.</summary>
    public static class ItemWaittime
    {
        public static void Load(ref DataTable waittime) =>
            waittime = DB.ExecuteDataset("SELECT CFGCode, CFGname, Waitdays, Mode, Trackchanges FROM TsysWaittime ORDER BY CFGname");

        /// <summary>The scan items with their change tracking, read when the page is made.</summary>
        public static List<Models.WaitTime.WaitTime> WaitTimeInfo =>
            DB.ExecuteDataset("SELECT CFGCode, CFGname, Trackchanges FROM TsysWaittime").Rows.Cast<DataRow>()
                .Select(r => new Models.WaitTime.WaitTime
                {
                    CfgCode = Convert.ToInt32(r["CFGCode"]),
                    CfgName = r["CFGname"].ToString(),
                    TrackChangesEnabled = Convert.ToBoolean(r["Trackchanges"])
                }).ToList();
    }
}
